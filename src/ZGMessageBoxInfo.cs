/*
 * Holds a title, message and points value as untyped objects.
 */
using UnityEngine;

[System.Serializable]
public class ZGMessageBoxInfo
{
	public object m_szTitle;
	public object m_szMessage;
	public object m_szPoints;
}
