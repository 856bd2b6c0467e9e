/*
 * Plain data for one keyframe filled by DTFlashAnimation.LoadData: a time, an optional pose
 * snapshot and optional events.
 */
using UnityEngine;

[System.Serializable]
public class DTFlashAnimationKeyFrame : ScriptableObject
{
	public float m_fTime;

	public string m_szObjectName;
	public float m_fPosX;
	public float m_fPosY;
	public float m_fRot;
	public float m_fScaleX;
	public float m_fScaleY;
	public float m_fAlpha;
    public UnityScript.Lang.Array m_Events;

	public DTFlashAnimationKeyFrame()
	{
		// Starts empty rather than null, so event-only keyframes still have a string name.
		m_szObjectName = string.Empty;
	}
}
