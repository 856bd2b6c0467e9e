using UnityEngine;

/// <summary>
/// Animator on the root of each zombie prefab; the body parts are the children of "Parts". It
/// holds the damage of every body part, which the part scripts read each frame, and the clips
/// that ZGGame plays: "idle" (looping, the default clip) and the hit or death clips, which stop
/// on their last frame.
/// </summary>
[System.Serializable]
public class ZGFlashAnimatorZombie : DTFlashAnimator
{
	[System.NonSerialized]
	public static System.String Anim_Idle = "idle";
	
	public ZGDamageInfo m_HeadDamageInfo = new ZGDamageInfo();
	public ZGDamageInfo m_JawDamageInfo = new ZGDamageInfo();
	public ZGDamageInfo m_TorsoDamageInfo = new ZGDamageInfo();
	public ZGDamageInfo m_LeftArmDamageInfo = new ZGDamageInfo();
	public ZGDamageInfo m_RightArmDamageInfo = new ZGDamageInfo();
	public ZGDamageInfo m_LeftLegDamageInfo = new ZGDamageInfo();
	public ZGDamageInfo m_RightLegDamageInfo = new ZGDamageInfo();
	public System.Boolean m_bDead;
	
	// Blank placeholder for the missing keyframe art: every clip holds each zombie part still
	// with one key at frame 0 (time, name, x, y, rotation, scale x, scale y, alpha).
	private static System.String[] s_BlankTracks = new System.String[] {
		"0,zombie_head_angle1,0,0,0,1,1,100", "0,zombie_jaw_angle1,0,0,0,1,1,100",
		"0,zombie_uppertorso,0,0,0,1,1,100", "0,zombie_lowertorso,0,0,0,1,1,100", "0,zombie_hip,0,0,0,1,1,100",
		"0,zombie_leftupper_arm1,0,0,0,1,1,100", "0,zombie_leftlower_arm1,0,0,0,1,1,100", "0,zombie_left_hand1,0,0,0,1,1,100",
		"0,zombie_rightupper_arm1,0,0,0,1,1,100", "0,zombie_rightlower_arm1,0,0,0,1,1,100", "0,zombie_right_hand1,0,0,0,1,1,100",
		"0,zombie_leftupper_leg,0,0,0,1,1,100", "0,zombie_leftlower_leg,0,0,0,1,1,100", "0,zombie_left_foot,0,0,0,1,1,100",
		"0,zombie_rightupper_leg,0,0,0,1,1,100", "0,zombie_rightlower_leg,0,0,0,1,1,100", "0,zombie_right_foot,0,0,0,1,1,100"};
	
	public override void Awake()
	{
		base.Awake();
		
		m_szDefaultAnim = Anim_Idle;
		AddAnimation(Anim_Idle, GetBlankAnim(30));
		AddAnimation("shotgun_head", GetBlankAnim(15));
		AddAnimation("bow_head", GetBlankAnim(15));
		AddAnimation("rifle_torso", GetBlankAnim(15));
		AddAnimation("rifle_leftarm", GetBlankAnim(15));
		AddAnimation("rifle_rightarm", GetBlankAnim(15));
		AddAnimation("rifle_leftleg", GetBlankAnim(15));
		AddAnimation("rifle_rightleg", GetBlankAnim(15));
		
		AddEventListener(Event_AnimEnded, this);
	}
	
	/// <summary>
	/// Only idle loops: a hit or death clip that ends is stopped, so the zombie keeps its last pose
	/// until ZGGame plays idle again.
	/// </summary>
	public override void OnEvent(DTEvent @event)
	{
		if(@event.GetName()==Event_AnimEnded && GetCurrentAnim()!=Anim_Idle)
			StopAnim();
	}
	
	/// <summary>
	/// A clip of iDuration frames built from the blank tracks.
	/// </summary>
	public virtual UnityScript.Lang.Array GetBlankAnim(int iDuration)
	{
		UnityScript.Lang.Array anim=new UnityScript.Lang.Array();
		anim.Add(iDuration);
		for(int i=0;i<s_BlankTracks.Length;i++)
			anim.Add(s_BlankTracks[i]);
		return anim;
	}
}
