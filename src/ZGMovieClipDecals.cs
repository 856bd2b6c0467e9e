/*
 * On wake, after the base lookup of sprite and zombie, stores each direct child as a decal and
 * hides it.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipDecals : ZGMovieClipZombiePart
{
	[System.NonSerialized]
public	UnityScript.Lang.Array m_Decals;

    public ZGMovieClipDecals()
    {
        m_Decals = new UnityScript.Lang.Array();
    }
    
    public override void Awake()
    {   
		base.Awake();
		
		foreach (Transform decal in transform)
		{		
			m_Decals.Add(decal);
			decal.gameObject.SetActive(false);
		}
	}	
}
