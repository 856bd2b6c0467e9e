/*
 * Registers two animations, "idle" and "charge", after base Awake, each over the same two sprites,
 * grenadehand2 and grenadehand1, and adds no event listener.
 */
using System;
using UnityEngine;

[Serializable]
public class ZGFlashAnimatorGrenadeHands : DTFlashAnimator2
{
	public override void Awake() 
	{
		base.Awake();


		AddAnimation("idle", new UnityScript.Lang.Array(new object[] {5,"0,grenadehand2,0,0,-372.7,-71.35,0,1,1,100,100,1","0,grenadehand1,0,0,303.701,-331.35,0,1,1,100,100,1"}));
		// Each charge string opens with the same entry as the matching idle string, then adds
		// entries led by 5, 10 and 28.
		AddAnimation("charge", new UnityScript.Lang.Array(new object[] {28,"0,grenadehand2,0,0,-372.7,-71.35,0,1,1,100,100,1|5,grenadehand2,0,0,-528.5,-180.649,-3.691,1,1,100,100,1|10,grenadehand2,0,0,-512.5,-167.7,-1.453,1.001,1.001,100,100,1|28,grenadehand2,0,0,-1189.5,-437.549,9.453,1,1,100,100,1","0,grenadehand1,0,0,303.701,-331.35,0,1,1,100,100,1|5,grenadehand1,0,0,249.701,-372.2,5.241,1,1,100,100,1|10,grenadehand1,0,0,299.75,-342.2,-0.964,1.001,1.001,100,100,1|28,grenadehand1,0,0,1151.65,23.5,-65.43,1,1,100,100,1"}));
	}
}
