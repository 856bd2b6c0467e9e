/*
 * Stores raw track data arrays by animation name, so they can be added once and looked up by name
 * later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DTFlashAnimationContainer : DTMonoBehaviour
{
    private Hashtable m_Anims;

    public DTFlashAnimationContainer()
    {
        m_Anims = new Hashtable();
    }

    public virtual void Awake()
    {
    }

    public virtual void AddAnimation(string szAnimName, UnityScript.Lang.Array trackDatas)
    {
        // Hashtable.Add throws on a name already present or on a null name, so each name can be
        // added only once.
        m_Anims.Add(szAnimName, trackDatas);
    }

    public virtual UnityScript.Lang.Array GetAnimation(string szAnimName)
    {
        // A missing name logs a warning and returns null, so callers must check the result.
        if( m_Anims.ContainsKey(szAnimName) )
            return m_Anims[szAnimName] as UnityScript.Lang.Array;
        Debug.LogWarning(this + ": The default animation " + szAnimName + " was not found.");
        return null;
    }
}
