/*
 * Tries to show an interstitial ad before SDFIntro. Start initialises the Chartboost SDK, asks it
 * to cache the "default" interstitial and starts a timeout. The cache callback shows the ad, and a
 * failed cache or a finished ad loads the SDFIntro scene. Handlers are attached in OnEnable and
 * detached in OnDisable, and each callback also detaches handlers itself before acting.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using Boo.Lang;



[System.Serializable]
public class ChartboostIntro : MonoBehaviour
{
    public virtual void Start()
    {
        Chartboost.init(ZGGame.appIDAndroid, ZGGame.appSignatureAndroid,       ZGGame.appIDIOS, ZGGame.appSignatureIOS, true);
        Chartboost.cacheInterstitial("default");
        StartCoroutine(StartTimeout());
    }

    /// <summary>
    /// Nothing stops this coroutine, so SDFIntro loads after 3 seconds even if no ad callback has
    /// fired yet.
    /// </summary>
    public virtual IEnumerator StartTimeout()
    {
        yield return new WaitForSeconds(3);
        print("TIME OUT!");

        Application.LoadLevel("SDFIntro");
    }
    
    public virtual void OnEnable()
    {
        print("intro OnEnable");

        Chartboost.didCacheInterstitialEvent += didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent += didFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent += didFinishInterstitialEvent;
    }
    
    public virtual void OnDisable()
    {
        print("intro OnDisable");
        Chartboost.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent -= didFinishInterstitialEvent;
    }


    public virtual void didCacheInterstitialEvent(string location)
    {
        print("intro didCacheInterstitialEvent");
        // The finish handler stays attached, so closing the ad that is about to be shown still
        // loads SDFIntro.
        Chartboost.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;

        Chartboost.showInterstitial("default");
    }

    public virtual void didFailToCacheInterstitialEvent(string location)
    {
        print("intro didFailToCacheInterstitialEvent");

        Chartboost.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent -= didFinishInterstitialEvent;

        Application.LoadLevel("SDFIntro");
    }

    public virtual void didFinishInterstitialEvent(string location, string reason)
    {
        print("intro didFinishInterstitialEvent");

        Chartboost.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent -= didFinishInterstitialEvent;

        Application.LoadLevel("SDFIntro");
    }
}
