/*
 * Holds one track's DTFlashAnimationKeyFrame2 keyframes in load order, along with the current and
 * next keyframe and the current keyframe index.
 */
using UnityEngine;

[System.Serializable]
public class DTFlashAnimationTrack2 : ScriptableObject
{
	public UnityScript.Lang.Array m_KeyFrames; // type: DTFlashAnimationKeyFrame2
	
	public int m_iCurrentFrame;
	public DTFlashAnimationKeyFrame2 m_CurrentFrame;
	public DTFlashAnimationKeyFrame2 m_NextFrame;
	
	public DTFlashAnimationTrack2()
	{
		// The value -1 lies outside m_KeyFrames, so no keyframe is current until one is assigned.
		m_iCurrentFrame = -1;
		m_KeyFrames = new UnityScript.Lang.Array();
	}
}
