/*
 * Shows a looping row of dots, rebuilt every frame.
 */
using UnityScript.Lang;
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ZGDotAnimator : MonoBehaviour
{
	public SpriteText m_SpriteText;
	private System.Single m_fDots;
	public virtual void Update()
	{
		m_fDots += Time.deltaTime * 8f;
		// The count advances about eight steps per second and wraps after 12. Example: after 1.5 s
		// there are 12 dots.
		System.Int32 num = (int) Math.Floor(m_fDots) % 13;
		m_SpriteText.Text = String.Empty;
		for (System.Int32 i = 0; i < num; i++)
		{
			m_SpriteText.Text = RuntimeServices.op_Addition(m_SpriteText.Text, ". ");
		}
	}
}
