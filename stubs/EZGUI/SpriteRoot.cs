// Stand-in for the sprite toolkit's base sprite classes (SpriteRoot, SpriteBase, SpriteManager): draw layer and offset.
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
}

public class SpriteRoot : MonoBehaviour
{
    // Whether the sprite is drawn through a SpriteManager, and which one.
    public bool managed;
    public SpriteManager manager;

    public int drawLayer;
    public Vector3 offset;

    public void SetDrawLayer(int layer)
    {
        drawLayer = layer;
    }

    // Where the sprite's picture sits relative to its transform.
    public void SetOffset(Vector3 o)
    {
        offset = o;
    }
}

public class SpriteBase : SpriteRoot
{
}
