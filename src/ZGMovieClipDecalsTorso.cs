/*
 * Keeps the base decal behaviour and adds six object references.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipDecalsTorso : ZGMovieClipDecals
{
	public GameObject pistol1;
	public GameObject pistol2;
	public GameObject pistol3;
	
	public GameObject rifle1;
	public GameObject rifle2;
	public GameObject rifle3;
	
}
