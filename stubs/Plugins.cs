// Stand-ins for two plug-ins: AdMob (interstitial and banner ads, which print instead of showing)
// and Google Analytics (screens, which print as they are logged).
using System;
using UnityEngine;

public class AdmobAd
{
    static AdmobAd instance;
    // The plug-in starts with one interstitial loaded.
    bool loaded = true;
    bool disabled;

    public static AdmobAd Instance() => instance ??= new AdmobAd();

    public void LoadInterstitialAd(bool isTesting) => loaded = true;

    public void ShowInterstitialAd()
    {
        if (loaded && !disabled)
            Console.WriteLine("interstitial ad shown");
        loaded = false;
    }

    public void ShowBannerAd()
    {
        if (!disabled)
            Console.WriteLine("banner ad shown");
    }

    public void DisableAd() => disabled = true;
}

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake() => instance = this;

    public void LogScreen(string title) => Console.WriteLine("analytics screen: " + title);
}
