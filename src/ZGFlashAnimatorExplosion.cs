/*
 * Sets up an explosion animation on a DTFlashAnimator2 subclass. Awake runs the base setup,
 * registers one animation named "explode" from inline keyframe strings, and then subscribes this
 * object to Event_AnimEnded. OnEvent, the handler for that subscription, has an empty body.
 */
using System;
using UnityEngine;

[Serializable]
public class ZGFlashAnimatorExplosion : DTFlashAnimator2
{
	public override void Awake() 
	{
		// Base Awake runs before any animation is registered or any listener is added.
		base.Awake();


		// The array holds the integer 21 followed by eight strings, one per sprite (grenade7,
		// grenade6, grenade5, grenade4, grenade3, grenade2, grenade9, grenade10). Each string is a
		// series of '|'-separated entries of comma-separated values led by an integer, and its
		// final entry is that integer alone.
		AddAnimation("explode", new UnityScript.Lang.Array(new object[] {21,"0,grenade7,0,0,105.45,73.05,13.057,0.694,0.694,100,100,1|2,grenade7,0,0,149.4,129.801,4.277,1.352,1.352,100,100,1|5,grenade7,0,0,230.35,186.45,0,2.839,2.839,0,100,1|6","0,grenade6,0,0,82.6,158.25,-6.04,0.829,0.829,100,100,1|2,grenade6,0,0,133.65,277.65,-5.548,1.126,1.126,100,100,1|5,grenade6,0,0,172,396.65,-5.505,1.339,1.339,0,100,1|6","0,grenade5,0,0,56.75,278.15,3.224,0.651,0.651,100,100,1|2,grenade5,0,0,60.95,421.45,1.019,1.252,1.252,100,100,1|5,grenade5,0,0,106.7,631.85,0,2.225,2.225,0,100,1|6","0,grenade4,0,0,-51.75,206.35,-6.304,0.804,0.804,100,100,1|1,grenade4,0,0,-87.65,266,-4.042,0.96,0.96,100,100,1|2,grenade4,0,0,-123.7,325.7,-2.025,1.116,1.116,100,100,1|5,grenade4,0,0,-184.45,486.9,0,1.616,1.616,0,100,1|6","0,grenade3,0.099,0,-109.25,98.9,5.008,0.818,0.818,100,100,1|2,grenade3,0,0,-210.4,167.6,13.522,1.14,1.14,100,100,1|5,grenade3,0.049,0.05,-269.55,194.45,17.811,1.368,1.368,0,100,1|6","0,grenade2,0,0,-6.55,-11.75,0,0.631,0.631,100,100,1|2,grenade2,0,0,-26.8,-31.05,0,0.945,0.945,100,100,1|5,grenade2,0,0,-36.95,-40.65,0,1.102,1.102,0,100,1|6","0,grenade9,0,0,9.6,121.65,0,0.799,0.799,100,100,1|2,grenade9,0,0,-5.4,263.6,0,1.94,1.94,56,100,1|5,grenade9,0,0,-5.4,387.4,0,2.707,2.707,0,100,1|6","2,grenade10,-4,283.75,0.05,35.85,0,0.673,0.673,0,100,1|5,grenade10,-4,283.75,-1.65,44.85,0,1.051,1.051,47,100,1|11,grenade10,-3.95,283.9,-3.45,53.65,0,1.295,1.295,19,100,1|20,grenade10,-4.05,283.75,-4.55,59.9,0,1.458,1.458,0,100,1|21"}));


		// This object is its own listener, so OnEvent below is the override that handles this
		// event.
		AddEventListener(Event_AnimEnded, this);
	}

	public override void OnEvent(DTEvent @event)
	{
	}
}
