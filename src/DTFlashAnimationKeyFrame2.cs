/*
 * Plain data for one keyframe filled by DTFlashAnimation2.LoadData, including transform,
 * brightness and tween values beyond the basic pose.
 */
using UnityEngine;

[System.Serializable]
public class DTFlashAnimationKeyFrame2 : ScriptableObject
{
	public float m_fTime;
	
	public string m_szObjectName;
	public float m_fTransformX;
	public float m_fTransformY;
	public float m_fPosX;
	public float m_fPosY;
	public float m_fRot;
	public float m_fScaleX;
	public float m_fScaleY;
	public float m_fAlpha;
	public float m_fBrightness;
	/// <summary>
	/// True when the source field held any nonzero number.
	/// </summary>
	public bool m_bTween;
    public UnityScript.Lang.Array m_Events;
	
	public DTFlashAnimationKeyFrame2()
	{
		// Starts empty rather than null for keyframes that carry no snapshot.
		m_szObjectName = string.Empty;
	}
}
