/*
 * Static reference counts for materials and textures, each held in a Hashtable keyed by the object
 * and shared by all callers. Add starts a count at 1 or increments it, and Remove decrements only
 * entries that already exist. Get returns 0 for an object never added. No entry is ever removed
 * from either table.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class ResourceHash
{
    [NonSerialized]
    public static Hashtable m_MaterialHash = new Hashtable();

    [NonSerialized]
    public static Hashtable m_TextureHash = new Hashtable();

    public static void AddMaterial(Material material)
    {
        int refCount;
        if (m_MaterialHash.ContainsKey(material))
        {
            refCount = RuntimeServices.UnboxInt32(m_MaterialHash[material]);
            // Two Adds followed by one Remove leave a count of 1.
            m_MaterialHash[material] = refCount + 1;
        }
        else
        {
            m_MaterialHash[material] = 1;
        }
    }

    public static void RemoveMaterial(Material material)
    {
        int refCount;
        if (m_MaterialHash.ContainsKey(material))
        {
            refCount = RuntimeServices.UnboxInt32(m_MaterialHash[material]);
            // Decrementing does not stop at zero, so a Remove on an entry at 0 stores -1. Unknown
            // objects are ignored.
            m_MaterialHash[material] = refCount - 1;
        }
    }

    public static int GetMaterialCount(Material material)
    {
        if (!m_MaterialHash.ContainsKey(material))
        {
            return 0;
        }
        return RuntimeServices.UnboxInt32(m_MaterialHash[material]);
    }

    public static void AddTexture(Texture texture)
    {
        int refCount;
        if (m_TextureHash.ContainsKey(texture))
        {
            refCount = RuntimeServices.UnboxInt32(m_TextureHash[texture]);
            m_TextureHash[texture] = refCount + 1;
        }
        else
        {
            m_TextureHash[texture] = 1;
        }
    }

    public static void RemoveTexture(Texture texture)
    {
        int refCount;
        if (m_TextureHash.ContainsKey(texture))
        {
            refCount = RuntimeServices.UnboxInt32(m_TextureHash[texture]);
            m_TextureHash[texture] = refCount - 1;
        }
    }

    public static int GetTextureCount(Texture texture)
    {
        if (!m_TextureHash.ContainsKey(texture))
        {
            return 0;
        }
        return RuntimeServices.UnboxInt32(m_TextureHash[texture]);
    }

    public ResourceHash()
    {
    }
}
