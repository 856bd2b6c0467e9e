/*
 * Draws values without replacement. AddValue fills the master list m_Values, Reset copies it into
 * the hat m_HatValues, and GetRandomValue removes one random hat entry. When the hat is empty and
 * m_bAutoRefills is set, GetRandomValue first refills it from m_Values. A new instance's hat stays
 * empty until Reset or the first auto-refill.
 */
using System;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
[Serializable]
public class RandomHat : UnityEngine.ScriptableObject
{
    public bool m_bAutoRefills;

    public Array m_Values;

    public Array m_HatValues;

    public RandomHat()
    {
        m_bAutoRefills = true;
        m_Values = new Array();
        m_HatValues = new Array();
    }

    public virtual void AddValue(object newValue)
    {
        m_Values.push(newValue);
    }

    public virtual void Reset()
    {
        m_HatValues.Clear();
        for (int i = 0; i < m_Values.length; i++)
        {
            m_HatValues.Add(m_Values[i]);
        }
    }

    public virtual object GetRandomValue()
    {
        if (m_HatValues.length == 0)
        {
            // Returns null when the hat is empty and either refilling is off or there are no
            // values.
            if (!m_bAutoRefills)
            {
                return null;
            }
            if (m_Values.length <= 0)
            {
                return null;
            }
            int i;
            for (i = 0; i < m_Values.length; i++)
            {
                m_HatValues.Add(m_Values[i]);
            }
        }
        // Both bounds are ints, so Range excludes the upper bound and index lies in 0 to length -
        // 1.
        int index = global::UnityEngine.Mathf.FloorToInt(global::UnityEngine.Random.Range(0, m_HatValues.length));
        object value = m_HatValues[index];
        m_HatValues.RemoveAt(index);
        return value;
    }

    public virtual bool IsEmpty()
    {
        return m_HatValues.length == 0;
    }

    public virtual int GetTotalNbValues()
    {
        return m_Values.length;
    }
}
