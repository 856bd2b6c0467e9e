/*
 * On Awake, caches the object's transform, renderer and SpriteBase component for runtime use, with
 * the color starting as opaque white.
 */
using UnityEngine;

[System.Serializable]
public class DTFlashAnimationPart2 : MonoBehaviour
{
	[System.NonSerialized] public Transform m_Transform;
	[System.NonSerialized] public Renderer m_Renderer;
	[System.NonSerialized] public Color m_Color;
    [System.NonSerialized] public SpriteBase m_Sprite;
    
    private UnityScript.Lang.Array m_Hierarchy;
    
	public DTFlashAnimationPart2()
	{
		m_Color = new Color(1, 1, 1, 1);
		m_Hierarchy = new UnityScript.Lang.Array();
	}

	public virtual void Awake()
	{
		m_Transform = this.transform;
        m_Renderer = this.renderer;
        // The as cast leaves m_Sprite null when no SpriteBase is attached.
        m_Sprite = GetComponent(typeof(SpriteBase)) as SpriteBase;
	}
}
