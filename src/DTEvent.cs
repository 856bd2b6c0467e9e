/*
 * A named event object that also holds the DTMonoBehaviour set as its sender, each value readable
 * through its getter.
 */
using UnityEngine;


using Boo.Lang;



[System.Serializable]
public class DTEvent
{
    private string   m_szName;
    private DTMonoBehaviour m_Sender;

    public virtual void Init(string szName) { m_szName = szName; }

    public virtual string GetName() { return m_szName; }

    public virtual void SetSender(DTMonoBehaviour sender) { m_Sender = sender; }

    public virtual DTMonoBehaviour GetSender() { return m_Sender; }
}
