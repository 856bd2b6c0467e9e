/*
 * Base for the sprite pieces of a zombie. On wake it caches its sprite and the zombie animator
 * found on itself or the nearest ancestor. It then calls ApplyZombiePart on start, on enable and
 * every frame, so subclasses can keep the piece matched to the zombie's damage state.
 */
using UnityEngine;

[System.Serializable]
public class ZGMovieClipZombiePart : DTMonoBehaviour
{
    protected PackedSprite m_Sprite;
    protected ZGGame m_Game;
    protected ZGFlashAnimatorZombie m_Zombie;
	
	public virtual void Awake()
	{
		m_Sprite = GetComponent(typeof(PackedSprite)) as PackedSprite;
		m_Zombie = GetZombie(transform);
	}
	
	/// <summary>
	/// Checks this node first, then repeats the search on each parent in turn.
	/// </summary>
	public virtual ZGFlashAnimatorZombie GetZombie(Transform node)
	{	
		if(node.GetComponent("ZGFlashAnimatorZombie") as ZGFlashAnimatorZombie)
		{
			return node.GetComponent("ZGFlashAnimatorZombie") as ZGFlashAnimatorZombie;
		}
		else
		{
			ZGFlashAnimatorZombie zombie = GetZombie(node.parent);
			return zombie?zombie:null;
		}
	}
    
	
	public virtual void Start()
	{
		ApplyZombiePart();
	}
	
	public virtual void OnEnable()
	{
		ApplyZombiePart();
	}
    
    public virtual void Update()
    {
        ApplyZombiePart();
    }    
    
    public virtual void ApplyZombiePart()
    {

    }
}
