/*
 * Only stores inspector-assigned transforms for a bow pose and has no logic of its own.
 */
using UnityEngine;


using Boo.Lang;



[System.Serializable]
public class BowPose : MonoBehaviour
{
    public Transform    m_HoldingHand;
    public Transform    m_Arrow;
    public Transform    m_ShaftBottom;
    public Transform    m_ShaftTop;
    public Transform    m_StringBottom;
    public Transform    m_StringTop;
}
