// Stand-in for the ad networks (Chartboost, AdMob, Unity Ads) with the members that adshandler calls.
// Each network keeps an interstitial and a video: caching loads them, Has... says whether one is
// loaded, Show... prints "ad: NETWORK KIND" on standard output and uses it up. Nothing caches Unity
// Ads, so it has none; no ad stays on screen.
using System;
using System.Collections;
using UnityEngine;

public class ChartboostExample : MonoBehaviour
{
    bool interstitial, video;

    IEnumerator CacheAdsOnStart()
    {
        yield return null;
        CacheAds();
    }

    public void CacheAds() => interstitial = video = true;
    public bool ShowTargetedAds() => AdNetwork.Show("Chartboost interstitial", ref interstitial);
    public bool HasCachedVideoAds() => video;
    public bool ShowVideoAds() => AdNetwork.Show("Chartboost video", ref video);
    public bool IsAnyAdVisible() => false;
    public void ShowCrossPromotionCampaign() => Console.WriteLine("ad: Chartboost cross-promotion");
    public string check_results() => "\ninterstitial:" + interstitial + "\nvideo:" + video;
}

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    bool interstitial, video;

    public void CacheAdmobAds() => interstitial = video = true;
    public bool ShowInterstitial() => AdNetwork.Show("AdMob interstitial", ref interstitial);
    public bool HasRewardBasedVideo_Available() => video;
    public bool ShowRewardBasedVideo() => AdNetwork.Show("AdMob video", ref video);
}

public class UAds : MonoBehaviour
{
    bool video;

    public bool IsUAdAvailable() => video;
    public bool ShowUAd() => AdNetwork.Show("UnityAds video", ref video);
    public void SendAnalytics(int index) => Debug.Log("analytics " + index);
}

static class AdNetwork
{
    internal static bool Show(string ad, ref bool loaded)
    {
        if (loaded)
        {
            Console.WriteLine("ad: " + ad);
        }
        bool shown = loaded;
        loaded = false;
        return shown;
    }
}

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        public static void showMoreApps(CBLocation location) => Console.WriteLine("ad: Chartboost more apps");
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
