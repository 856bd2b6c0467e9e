using UnityEngine;

/// <summary>
/// Sits on each entry of the highscore mode list and says which list the entry opens.
/// </summary>
[System.Serializable]
public class HighscoresMode : MonoBehaviour
{
	/// <summary>
	/// Game mode (ZGGame.Mode_*) whose scores are shown.
	/// </summary>
	public int m_iMode;
	/// <summary>
	/// True for the scores kept on this device, false for the online list.
	/// </summary>
	public bool m_bLocal;
}
