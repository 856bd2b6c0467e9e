/*
 * Tries to show an interstitial ad, then quits the application. Start requests the "default"
 * interstitial and starts a 3-second timeout that quits. Update shows the ad on any frame where
 * one is cached, and the SDK callbacks show it on caching and quit on a failed cache or a finished
 * ad. Handlers are attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using Boo.Lang;



[System.Serializable]
public class ChartboostOutro : MonoBehaviour
{
    public virtual void Start()
    {
        print("request");
        Chartboost.cacheInterstitial("default");
        StartCoroutine(StartTimeout());
    }

    /// <summary>
    /// Quits after 3 seconds, whatever the ad callbacks have done by then.
    /// </summary>
    public virtual IEnumerator StartTimeout()
    {
        yield return new WaitForSeconds(3);
        print("TIME OUT!");

        Application.Quit();
    }
    public virtual void Update()
    {
        // Shows the ad as soon as the SDK reports one cached, without relying on the cache event
        // reaching this object.
        if(Chartboost.hasCachedInterstitial("default"))
        {
            Chartboost.showInterstitial("default");
        }
    }

    public virtual void OnEnable()
    {
        Chartboost.didCacheInterstitialEvent += didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent += didFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent += didFinishInterstitialEvent;
    }
    
    public virtual void OnDisable()
    {
        Chartboost.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent -= didFinishInterstitialEvent;
    }


    
    public virtual void didCacheInterstitialEvent(string location)
    {
        print("outro didCacheInterstitialEvent");
        // The finish handler stays attached, so closing the shown ad leads to its Application.Quit
        // call.
        Chartboost.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;

        Chartboost.showInterstitial("default");
    }

    public virtual void didFailToCacheInterstitialEvent(string location)
    {

        print("outro didFailToCacheInterstitialEvent");
        Chartboost.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;

        Application.Quit();
    }

    public virtual void didFinishInterstitialEvent(string location, string reason)
    {
        print("outro didFinishInterstitialEvent");
        Chartboost.didCacheInterstitialEvent -= didCacheInterstitialEvent;
        Chartboost.didFailToCacheInterstitialEvent -= didFailToCacheInterstitialEvent;
        Chartboost.didFinishInterstitialEvent -= didFinishInterstitialEvent;

        Application.Quit();
    }
}
