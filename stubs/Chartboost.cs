// Stand-in for the Chartboost interstitial-ad plugin: no ad unless a test says so; callbacks arrive on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Chartboost : MonoBehaviour
{
    // Test hook: whether the ad network has an ad to give.
    public static bool adAvailable;

    public static event Action<string> didCacheInterstitialEvent;
    public static event Action<string> didFailToCacheInterstitialEvent;
    public static event Action<string, string> didFinishInterstitialEvent;

    static readonly HashSet<string> cached = new HashSet<string>();
    static readonly List<KeyValuePair<float, Action>> pending = new List<KeyValuePair<float, Action>>();
    static Chartboost manager;

    public static void init(string appIdAndroid, string appSignatureAndroid, string appIdIOS, string appSignatureIOS, bool shouldRequestInterstitialsInFirstSession)
    {
        Manager();
    }

    public static void cacheInterstitial(string location)
    {
        Runtime.Print("ad asked: " + location);
        if (adAvailable)
            Later(() => { cached.Add(location); if (didCacheInterstitialEvent != null) didCacheInterstitialEvent(location); });
        else
            Later(() => Fail(location));
    }

    public static bool hasCachedInterstitial(string location)
    {
        return cached.Contains(location);
    }

    public static void showInterstitial(string location)
    {
        cached.Remove(location);
        if (!adAvailable)
        {
            Later(() => Fail(location));
            return;
        }
        Runtime.Print("ad shown " + location);
        Later(() => { if (didFinishInterstitialEvent != null) didFinishInterstitialEvent(location, "close"); });
    }

    static void Fail(string location)
    {
        Runtime.Print("ad none: " + location);
        if (didFailToCacheInterstitialEvent != null) didFailToCacheInterstitialEvent(location);
    }

    // Like the real plugin, answers come back through a manager object, never inside the call that asked.
    static void Later(Action answer)
    {
        Manager();
        pending.Add(new KeyValuePair<float, Action>(Time.time, answer));
    }

    static void Manager()
    {
        if (manager != null) return;
        pending.Clear(); // a reset scene took the old manager and what it had not delivered
        cached.Clear();
        GameObject go = new GameObject("Chartboost");
        DontDestroyOnLoad(go);
        manager = (Chartboost)go.AddComponent(typeof(Chartboost));
    }

    void Update()
    {
        if (this != manager) return;
        List<Action> due = new List<Action>();
        for (int i = 0; i < pending.Count; i++)
        {
            if (pending[i].Key < Time.time)
            {
                due.Add(pending[i].Value);
                pending.RemoveAt(i--);
            }
        }
        foreach (Action answer in due) answer();
    }
}
