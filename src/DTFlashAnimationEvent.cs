/*
 * Extends DTEvent with an event type string that is set alongside the name passed to the base
 * Init.
 */
using UnityEngine;

[System.Serializable]
public class DTFlashAnimationEvent : DTEvent
{
    string m_szEventType;
    public DTFlashAnimationEvent()
    {
    }

    //---------------------------------------------------------------------------
    public virtual void Init(string szName, string szEventType)
    {
        // The base initialisation runs first and then the type is stored; GetEventType returns
        // null until Init has been called.
        base.Init(szName);
        m_szEventType = szEventType;
    }
    //---------------------------------------------------------------------------
    public virtual string GetEventType()
    {
        return m_szEventType;
    }
}
