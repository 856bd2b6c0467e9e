/*
 * Awake registers the logo animation, listens for its end event and scales the object for the
 * screen's physical width. Start localizes the skip label and creates a bottom banner ad. Update
 * counts the first half second and then starts PlayIntro, which starts the audio, waits another
 * half second and plays the animation from a reset state. Escape loads ChartboostOutro.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using Boo.Lang;



/// <summary>
/// Studio logo scene. It plays a timed animation with a skip button, then moves to the
/// "AlvoTorIntro" scene when the animation ends or is skipped.
/// </summary>
[System.Serializable]
public class SDFIntroMain : DTFlashAnimator2
{
    public GameObject   m_Button;

    private float       m_fStartTime;

    public override void Awake()
    {
        base.Awake();

        // Stored under "anim", the name PlayIntro later passes to PlayAnim.
        AddAnimation("anim", new UnityScript.Lang.Array(269, "0,sdf_intro_12,0.899,-9.299,-0.9,9.3,0,1,1,100,100,1|51,sdf_intro_12,0.899,-9.299,-0.9,9.3,0,1,1,100,100,1|98,sdf_intro_12,0.899,-9.349,-0.9,9.3,0,1.32,1.32,100,100,1|99|229", "0,sdf_intro_8,0,0,7.2,7.6,0,0.539,0.539,100,100,1|98,sdf_intro_8,0,0,7.2,7.6,0,0.539,0.539,100,100,1|99|229", "99,sdf_intro_1,0,0,-3.3,29.05,0,0.56,0.56,100,100,1|105,sdf_intro_1,0,0,-250.4,17.65,0,1,1,100,100,1|211,sdf_intro_1,0,0,-302.1,17.4,0,1.15,1.15,100,100,1|217,sdf_intro_1,0,0,-339.4,17,0,1.231,1.231,100,100,1|226,sdf_intro_1,0,0,-97.05,20.1,0,0.443,0.443,0,100,1|227", "99,sdf_intro_2,0,0,5.85,29.25,0,0.56,0.56,100,100,1|105,sdf_intro_2,0,0,-0.15,18,0,1,1,100,100,1|211,sdf_intro_2,0,0,-0.55,17.8,0,1.15,1.15,100,100,1|217,sdf_intro_2,0,0,-0.75,17.45,0,1.231,1.231,100,100,1|226,sdf_intro_2,0,0,2.5,20.25,0,0.443,0.443,0,100,1|227", "99,sdf_intro_3,0,0,16.351,29.4,0,0.56,0.56,100,100,1|105,sdf_intro_3,0,0,255.9,18.3,0,1,1,100,100,1|211,sdf_intro_3,0,0,303.15,18.15,0,1.15,1.15,100,100,1|217,sdf_intro_3,0,0,344.2,17.85,0,1.231,1.231,100,100,1|226,sdf_intro_3,0,0,108.65,20.35,0,0.443,0.443,0,100,1|227", "99,sdf_intro_4,0,0,-7.85,65.45,0,0.56,0.56,100,100,1|105,sdf_intro_4,0,0,-14.65,127.15,0,1,1,100,100,1|211,sdf_intro_4,0,0,-14.65,137.1,0,1,1,100,100,1|217,sdf_intro_4,0,0,-15.85,163.1,0,1.07,1.07,100,100,1|226,sdf_intro_4,0,0,-2.95,48.05,0,0.386,0.386,0,100,1|227", "99,sdf_intro_5,0,0,2.35,20.3,0,0.56,0.56,100,100,1|105,sdf_intro_5,0,0,-14.4,-85.9,0,1,1,100,100,1|211,sdf_intro_5,0,0,-14.4,-93.9,0,1,1,100,100,1|217,sdf_intro_5,0,0,-15.15,-122.05,0,1.07,1.07,100,100,1|226,sdf_intro_5,0,0,-2.65,-6.7,0,0.386,0.386,0,100,1|227", "99,sdf_intro_6,0,0,3.15,12.15,0,1.27,1.27,0,100,1|104,sdf_intro_6,0,0,3.15,12.15,0,1,1,100,100,1|217,sdf_intro_6,0,0,3.15,12.15,0,1.04,1.04,100,100,1|218,sdf_intro_6,0,0,3.15,12.15,0,1.04,1.04,100,100,1|232,sdf_intro_6,0,0,3.15,12.1,0,0.773,0.773,100,100,1|237,sdf_intro_6,0,0,3.15,12.15,0,0.05,0.05,100,100,1|269,sdf_intro_6,0,0,3.15,12.15,0,0.05,0.05,100,100,1", "0,sdf_intro_7,0,0,9.85,30.15,0,1,1,100,100,0|49,sdf_intro_7,0,0,9.85,30.15,0,1,1,100,100,0|66,sdf_intro_7,0,0,9.85,30.15,0,1,1,100,100,0|98,sdf_intro_7,0,0,9.85,30.15,0,1,1,100,100,0|99,sdf_intro_13,0,0,9.85,30.15,0,1,1,100,100,0|218,sdf_intro_13,0,0,9.85,30.15,0,1,1,100,100,1|224,sdf_intro_13,0,0,9.85,30.15,0,1,1,100,0,0|225,sdf_intro_7,0,0,9.85,30.15,0,1,1,100,100,0"));

        // This object is its own listener, so the end of the animation arrives in OnEvent below.
        AddEventListener(DTFlashAnimator.Event_AnimEnded, this);


        float   fScale = 1;

        // A dpi of 0 means Unity could not report it, and the scale then stays 1.
        if(Screen.dpi > 0)
        {
            // Width in cm is pixels divided by dpi times 2.54. For example, 1280 px at 320 dpi
            // gives 10.16 cm, and 8 / 10.16 = 0.787, so the scale is 1 + (0.787 − 1) × 2/3 ≈
            // 0.858. Screens narrower than 8 cm get a scale above 1.
            float   fScreenWidthCm = (Camera.main.pixelWidth / UnityScript.Lang.UnityBuiltins.parseFloat(Screen.dpi)) * 2.54f;
            fScale = 1 + (8 / fScreenWidthCm - 1) * 2.0f / 3.0f;
        }

        // Multiplies the scale the object already has rather than replacing it.
        transform.localScale *= fScale;
    }

    public override void OnEvent(DTEvent @event)
    {
        string      szEventName = @event.GetName();

        if(szEventName == DTFlashAnimator.Event_AnimEnded)
        {
            Application.LoadLevel("AlvoTorIntro");
        }
    }

    public override void Update()
    {
        base.Update();


        // m_fStartTime starts at 0 and stops growing once it reaches 0.5, so PlayIntro starts only
        // once, on the frame the sum crosses half a second.
        if(m_fStartTime < 0.5f)
        {
            m_fStartTime += Time.deltaTime;

            if(m_fStartTime >= 0.5f)
            {
                StartCoroutine_Auto(PlayIntro());
            }
        }


        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("ChartboostOutro");
        }
    }



    public virtual IEnumerator PlayIntro()
    {
        audio.Play(22050);

        yield return new WaitForSeconds(0.5f);


        // Resetting first makes the animation start from its initial state.
        ResetAnimRecursively();
        PlayAnim("anim");
    }

    public virtual void OnSkip()
    {
        // Audio and animation are stopped and the button hidden before the scene load, so no
        // further frames or presses follow the skip.
        audio.Stop();

        StopAnimRecursively();
        
        m_Button.SetActive(false);

        Application.LoadLevel("AlvoTorIntro");
    }

    public override void Start()
    {
        SetLocalization();

        AdMob.createBanner(ZGGame.admobIOSBannerAdID, ZGGame.admobAndroidBannerAdID, AdMobBanner.SMART_BANNER, AdMobLocation.BOTTOM_CENTER);
    }
    public virtual void SetLocalization()
    {
        ZGGameInfo  zgInfo = ZGGameInfo.GetInstance();

        // The label is the child named control_text under the button, and ZGGameInfo must already
        // have an instance.
        SpriteText  label = GetSpriteText(m_Button, "control_text");
        
        zgInfo.SetLocalizedText(label, "Skip");
    }
}
