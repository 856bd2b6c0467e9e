/*
 * Hands out the stored values in insertion order, returning to the first value after the last one.
 */
using System;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
[Serializable]
public class SequentialArray : UnityEngine.ScriptableObject
{
    public Array m_Values;

    public int m_iIndex;

    public SequentialArray()
    {
        m_Values = new Array();
        m_iIndex = 0;
    }

    public virtual void AddValue(object newValue)
    {
        m_Values.push(newValue);
    }

    public virtual object GetValue()
    {
        // Wraps the index to 0 once the last value has been returned.
        if (m_iIndex == m_Values.length)
        {
            m_iIndex = 0;
        }
        return m_Values[m_iIndex++];
    }

    public virtual int GetNbValues()
    {
        return m_Values.length;
    }
}
