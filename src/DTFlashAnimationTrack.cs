/*
 * Holds one track's keyframes in load order, along with the current and next keyframe and the
 * current keyframe index.
 */
using UnityEngine;

[System.Serializable]
public class DTFlashAnimationTrack : ScriptableObject
{
	public UnityScript.Lang.Array m_KeyFrames; // type: DTFlashAnimationKeyFrame

	public int m_iCurrentFrame;
	public DTFlashAnimationKeyFrame m_CurrentFrame;
	public DTFlashAnimationKeyFrame m_NextFrame;

	public DTFlashAnimationTrack()
	{
		// The value -1 is not an index into m_KeyFrames, so no keyframe counts as current until
		// one is set.
		m_iCurrentFrame = -1;
		m_KeyFrames = new UnityScript.Lang.Array();
	}
}
