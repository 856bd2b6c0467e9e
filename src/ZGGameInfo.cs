using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Persistent object that holds the current language, its text table and the font every
/// localized label uses. It stays across scene loads and is reached through GetInstance.
/// </summary>
[System.Serializable]
public class ZGGameInfo : MonoBehaviour
{
	/// <summary>
	/// Name of the text table embedded in the game assembly. It is a tab-separated file whose
	/// header is "key" followed by one column per Language, named like the enum values.
	/// </summary>
	public const string LocalizationResourceName = "Localization.tsv";

	/// <summary>
	/// Character size given to every localized label before the size ratio is applied; Disclaimer
	/// sizes its labels with it too.
	/// </summary>
	public const float CharacterSize = 2.0f;

	private static ZGGameInfo m_Instance;

	/// <summary>
	/// Font definition and material set on every localized label.
	/// </summary>
	public TextAsset m_Font;
	public Material m_FontMaterial;

	/// <summary>
	/// Scales CharacterSize for the current font, e.g. 0.8 gives labels a size of 1.6.
	/// </summary>
	public float m_fFontSizeRatio = 1.0f;

	public Language m_eLanguage = Language.English;

	/// <summary>
	/// Text of the current language by key, filled by SetLocalization.
	/// </summary>
	private Dictionary<string, string> m_Texts = new Dictionary<string, string>();

	/// <summary>
	/// Returns the registered instance. If none exists yet, a "ZGGameInfo" object is created with
	/// this component; its Awake registers it and keeps it across scene loads.
	/// </summary>
	public static ZGGameInfo GetInstance()
	{
		if (!m_Instance)
		{
			GameObject gameInfo = new GameObject("ZGGameInfo");

			gameInfo.AddComponent<ZGGameInfo>();
		}

		return m_Instance;
	}

	/// <summary>
	/// The most recent Awake wins. The text table is loaded here, so texts are
	/// ready as soon as GetInstance returns.
	/// </summary>
	public virtual void Awake()
	{
		m_Instance = this;

		DontDestroyOnLoad(gameObject);

		SetLocalization();
	}

	/// <summary>
	/// Only changes the language. The caller then calls SetLocalization to load its texts and
	/// fonts.
	/// </summary>
	public virtual void SetLanguage(Language eLanguage)
	{
		m_eLanguage = eLanguage;
	}

	/// <summary>
	/// Reads the text table again for the current language. Labels already on screen keep their
	/// text until they are set again.
	/// </summary>
	public virtual void SetLocalization()
	{
		m_Texts = LoadTexts(m_eLanguage.ToString());
	}

	/// <summary>
	/// Returns the text of szKey in the current language with the arguments formatted into its
	/// {0}, {1} ... places, e.g. "AchHeadShotsFar" with (25, 300). A key the table lacks, or
	/// whose text is empty for this language, returns the key itself.
	/// </summary>
	public virtual string GetLocalizedText(string szKey, params object[] args)
	{
		string szText;

		if (!m_Texts.TryGetValue(szKey, out szText) || szText.Length == 0)
			return szKey;

		if (args == null || args.Length == 0)
			return szText;

		return string.Format(System.Globalization.CultureInfo.InvariantCulture, szText, args);
	}

	/// <summary>
	/// Gives the label the language's font and size, then the text of szKey.
	/// </summary>
	public virtual void SetLocalizedText(SpriteText label, string szKey)
	{
		SetLocalizedFont(label);

		label.Text = GetLocalizedText(szKey);
	}

	/// <summary>
	/// Same, with one number formatted into the text, e.g. "ResultKills" with the kill count.
	/// </summary>
	public virtual void SetLocalizedText(SpriteText label, string szKey, int iValue)
	{
		SetLocalizedFont(label);

		label.Text = GetLocalizedText(szKey, iValue);
	}

	/// <summary>
	/// Font part only, for labels whose text is set elsewhere.
	/// </summary>
	public virtual void SetLocalizedFont(SpriteText label)
	{
		label.SetFont(m_Font, m_FontMaterial);
		label.SetCharacterSize(CharacterSize * m_fFontSizeRatio);
	}

	/// <summary>
	/// Reads the embedded table and returns the column named szLanguage by key. Without the
	/// resource or the column the result is empty, so every key shows as itself.
	/// </summary>
	private static Dictionary<string, string> LoadTexts(string szLanguage)
	{
		Dictionary<string, string> texts = new Dictionary<string, string>();

		Stream stream = typeof(ZGGameInfo).Assembly.GetManifestResourceStream(LocalizationResourceName);
		if (stream == null)
		{
			Debug.LogWarning("ZGGameInfo: text table " + LocalizationResourceName + " not found");
			return texts;
		}

		using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
		{
			string szLine = reader.ReadLine();
			string[] header = (szLine != null) ? szLine.TrimEnd('\r').Split('\t') : new string[0];
			int iColumn = System.Array.IndexOf(header, szLanguage);
			if (iColumn < 1)
			{
				Debug.LogWarning("ZGGameInfo: no " + szLanguage + " column in " + LocalizationResourceName);
				return texts;
			}

			while ((szLine = reader.ReadLine()) != null)
			{
				string[] cells = szLine.TrimEnd('\r').Split('\t');
				if (cells[0].Length > 0 && iColumn < cells.Length)
					texts[cells[0]] = cells[iColumn];
			}
		}

		return texts;
	}
}
