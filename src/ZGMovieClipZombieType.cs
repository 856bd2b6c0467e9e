/*
 * Shows frame 1 of the sprite when IsBlown is true and frame 0 otherwise. It switches and pauses
 * the sprite only when the wanted frame changes.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipZombieType : ZGMovieClipZombiePart
{
	private int m_iType = 0;
	private int m_iFrameCount = 0;
	private int m_iDesired;
	
    public override void Awake()
    {
        base.Awake();
        // A sprite with no States animation counts as single-frame and always stays on frame 0.
        m_iFrameCount = m_Sprite.GetAnim("States") == null ? 1 : 2;
    }

    public override void ApplyZombiePart()
    {
        m_iDesired = 0;
        if( m_iFrameCount == 2 && IsBlown() )
           m_iDesired = 1;
      
        if( m_iDesired != m_iType )
        {
            m_iType = m_iDesired;
 
            m_Sprite.PlayAnim(0,m_iDesired);
            m_Sprite.PauseAnim();
        }
    }

    public virtual bool IsBlown()
    {
		return false;
	}
}
