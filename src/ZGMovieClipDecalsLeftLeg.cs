/*
 * The empty part update leaves this object's visibility as it is.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipDecalsLeftLeg : ZGMovieClipDecals
{
	public GameObject pistol1;
	public GameObject pistol2;
	public GameObject pistol3;
	
	public GameObject rifle1;
	public GameObject rifle2;
	public GameObject rifle3;

	public override void ApplyZombiePart()
	{
	}
}
