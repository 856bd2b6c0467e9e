/*
 * On Awake, caches the object's transform and renderer and records the object and all of its
 * descendants in m_Hierarchy, with alpha starting fully opaque.
 */
using UnityEngine;

[System.Serializable]
public class DTFlashAnimationPart : MonoBehaviour
{
	[System.NonSerialized] public Transform m_Transform;
	[System.NonSerialized] public Renderer m_Renderer;
	[System.NonSerialized] public float m_fAlpha;
	private UnityScript.Lang.Array m_Hierarchy;

	public DTFlashAnimationPart()
	{
		m_fAlpha = 1;
		m_Hierarchy = new UnityScript.Lang.Array();
	}

	public virtual void Awake()
	{
		m_Transform = this.transform;
		m_Renderer = this.renderer;
		// Awake fills m_Transform, so it must run before the hierarchy is stored.
		StoreHierarchy(m_Hierarchy, m_Transform);
	}
	//---------------------------------------------------------------------------
	public virtual void StoreHierarchy(UnityScript.Lang.Array hierarchy, Transform transform)
	{
		m_Hierarchy.Add(transform.gameObject);
		// The walk is depth-first with parents first: for A with children B and C, where B has
		// child D, the order is A, B, D, C.
		foreach(Transform child in transform)
		{
			StoreHierarchy(hierarchy, child);
		}
	}
}
