/*
 * Holds an alpha value that Unity neither serializes nor shows in the inspector.
 */
using UnityEngine;

public class ZGUpdateMessage : MonoBehaviour 
{
	[System.NonSerialized]
	public float m_fAlpha;	
}
