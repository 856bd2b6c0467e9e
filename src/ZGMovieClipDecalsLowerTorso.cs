/*
 * Keeps the base decal behaviour and adds one object reference.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipDecalsLowerTorso : ZGMovieClipDecals
{
	public GameObject shotgun;
	
}
