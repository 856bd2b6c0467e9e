/*
 * Runs the disclaimer scene. Start hides the loading label, starts the timed disclaimer sequence
 * and applies localized fonts, sizes and texts. DoDisclaimer fades the text in, holds it, fades it
 * out, then shows the loading label, hides both skip buttons and loads Intro. Each skip button
 * starts its own coroutine that loads Intro or Game after 0.2 seconds. Escape loads
 * ChartboostOutro at any time.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using Boo.Lang;



[System.Serializable]
public class Disclaimer : DTMonoBehaviour
{
    public SpriteText   m_Text;
    public GameObject   m_SkipDisclaimerButton;
    public GameObject   m_SkipIntroButton;
    public GameObject   m_LoadingLabel;
    public GameObject   m_DisclaimerText;

    public virtual void Start()
    {
        m_LoadingLabel.SetActive(false);

        StartCoroutine_Auto(DoDisclaimer());

        SetLocalization();
    }

    public virtual IEnumerator DoDisclaimer()
    {
        // Alpha is set to 0 first, so the one-second fade-in starts from invisible whatever alpha
        // the material had.
        Color textColor = m_Text.renderer.material.color;
        textColor.a = 0;
        m_Text.renderer.material.color = textColor;

        iTween.FadeTo(m_Text.gameObject, iTween.Hash("alpha", 1, "time", 1, "easetype", iTween.EaseType.linear));

        // The 4 seconds cover the 1-second fade-in plus about 3 seconds of fully visible text.
        yield return new WaitForSeconds(4);
        
        iTween.FadeTo(m_Text.gameObject, iTween.Hash("alpha", 0, "time", 1, "easetype", iTween.EaseType.linear));

        // Covers the 1-second fade-out plus one more second of blank screen.
        yield return new WaitForSeconds(2);
        
        m_LoadingLabel.SetActive(true);
        
        m_SkipDisclaimerButton.SetActive(false);
        m_SkipIntroButton.SetActive(false);
        
        // Waiting 0.2 seconds lets frames with the loading label be drawn before the scene
        // changes.
        yield return new WaitForSeconds(.2f);

        Application.LoadLevel("Intro");
    }

    public virtual void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("ChartboostOutro");
        }
    }

    public virtual void OnSkipDisclaimer()
    {
        StartCoroutine_Auto(DoSkipDisclaimer());
    }
    public virtual void OnSkipIntro()
    {
        StartCoroutine_Auto(DoSkipIntro());
    }
   
    /// <summary>
    /// Zeroing alpha hides the disclaimer at once. DoDisclaimer may still be running, but this
    /// coroutine's LoadLevel after 0.2 seconds changes the scene before DoDisclaimer reaches its
    /// own.
    /// </summary>
    public virtual IEnumerator DoSkipDisclaimer()
    {
        m_LoadingLabel.SetActive(true);
        
        Color textColor = m_Text.renderer.material.color;
        textColor.a = 0;
        m_Text.renderer.material.color = textColor;
        m_SkipDisclaimerButton.SetActive(false);
        m_SkipIntroButton.SetActive(false);
        
        yield return new WaitForSeconds(.2f);

        Application.LoadLevel("Intro");
    }
    
    public virtual IEnumerator DoSkipIntro()
    {
        m_LoadingLabel.SetActive(true);
        
        Color textColor = m_Text.renderer.material.color;
        textColor.a = 0;
        m_Text.renderer.material.color = textColor;
        m_SkipDisclaimerButton.SetActive(false);
        m_SkipIntroButton.SetActive(false);
        
        yield return new WaitForSeconds(.2f);

        Application.LoadLevel("Game");
    }

    /// <summary>
    /// Needs a ZGGameInfo instance to exist already. Each of the four labels gets the shared font,
    /// the base character size times the instance's ratio, and text looked up by key.
    /// </summary>
    public virtual void SetLocalization()
    {
        ZGGameInfo  zgInfo = ZGGameInfo.GetInstance();

        SpriteText  skipDisclaimerLabel = GetSpriteText(m_SkipDisclaimerButton, "control_text");
        SpriteText  skipIntroLabel = GetSpriteText(m_SkipIntroButton, "control_text");
        SpriteText  loadingLabel = GetSpriteText(m_LoadingLabel);
        SpriteText  disclaimerLabel = GetSpriteText(m_DisclaimerText);


        skipDisclaimerLabel.SetFont(zgInfo.m_Font, zgInfo.m_FontMaterial);
        skipIntroLabel.SetFont(zgInfo.m_Font, zgInfo.m_FontMaterial);
        loadingLabel.SetFont(zgInfo.m_Font, zgInfo.m_FontMaterial);
        disclaimerLabel.SetFont(zgInfo.m_Font, zgInfo.m_FontMaterial);


        skipDisclaimerLabel.SetCharacterSize(ZGGameInfo.CharacterSize * zgInfo.m_fFontSizeRatio);
        skipIntroLabel.SetCharacterSize(ZGGameInfo.CharacterSize * zgInfo.m_fFontSizeRatio);
        loadingLabel.SetCharacterSize(ZGGameInfo.CharacterSize * zgInfo.m_fFontSizeRatio);
        disclaimerLabel.SetCharacterSize(ZGGameInfo.CharacterSize * zgInfo.m_fFontSizeRatio);




        skipDisclaimerLabel.Text = zgInfo.GetLocalizedText("SkipToIntro");
        skipIntroLabel.Text = zgInfo.GetLocalizedText("SkipToGame");
        loadingLabel.Text = zgInfo.GetLocalizedText("Loading");
        disclaimerLabel.Text = zgInfo.GetLocalizedText("Disclaimer");
    }
}
