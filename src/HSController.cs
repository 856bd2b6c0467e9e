using UnityEngine;

/// <summary>
/// Online highscore controller. Each call starts one request and keeps it in m_www at once, since
/// the caller yields on m_www on the next line. Protocol: GET BASE/scores?mode=M answers
/// "name~score~name~score..." best first ("" when none); GET BASE/post?name=N&amp;score=S&amp;mode=M
/// answers "ok". A failed request has a non-empty m_www.error.
/// </summary>
[System.Serializable]
public class HSController : MonoBehaviour
{
	/// <summary>
	/// Address of the highscore server: the HIGHSCORE_URL environment variable when set, else the
	/// local stand-in server.
	/// </summary>
	public System.String m_szBaseURL = GetDefaultBaseURL();
	
	/// <summary>
	/// The last request started; null until the first call.
	/// </summary>
	public WWW m_www;
	
	private static System.String GetDefaultBaseURL()
	{
		System.String szURL = System.Environment.GetEnvironmentVariable("HIGHSCORE_URL");
		return System.String.IsNullOrEmpty(szURL) ? "http://127.0.0.1:8642/" : szURL;
	}
	
	public virtual void getScores(int mode)
	{
		m_www = new WWW(GetURL("scores?mode=" + mode));
	}
	
	public virtual void postScore(System.String name, int score, int mode)
	{
		// The name is typed by the player, so it is escaped; a missing name is sent empty and
		// the server refuses it.
		System.String szName = System.Uri.EscapeDataString(name == null ? "" : name);
		m_www = new WWW(GetURL("post?name=" + szName + "&score=" + score + "&mode=" + mode));
	}
	
	/// <summary>
	/// Joins the base address and the request, with one '/' between them.
	/// </summary>
	public virtual System.String GetURL(System.String szRequest)
	{
		System.String szBase = m_szBaseURL.EndsWith("/") ? m_szBaseURL : m_szBaseURL + "/";
		return szBase + szRequest;
	}
}
