/*
 * Dispatches ad requests across a Chartboost-backed script, an AdMob-backed script and an optional
 * UAds_ object, trying sources in a fixed order and falling through only when the earlier one has
 * nothing cached or showing. The delayed variants wait about one second of frame time before
 * running the same chains. ShowAdsMainMenu, CacheInterstitialNew and ShowVideoAdsAchievement match
 * the strings Buttons_Ads sends, so renaming them breaks those calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class adshandler : MonoBehaviour
{
    public ChartboostExample cbscript;
    public GoogleMobileAdsDemoScript admobscript;
    public string textBox;
    public UAds UAds_;

    void Awake()
    {
        // Surviving scene loads keeps one instance and its cached ads; the caching coroutine is
        // started on cbscript, so it runs on that component.
        DontDestroyOnLoad(gameObject);
        cbscript.StartCoroutine("CacheAdsOnStart");
    }

    public void ShowInterstitial()
    {
        cbscript.ShowTargetedAds();
    }

    public bool HasVideoAdsAvailable()
    {
        return cbscript.HasCachedVideoAds();
    }

    public void CacheInterstitialNew()
    {
        cbscript.CacheAds();
        admobscript.CacheAdmobAds();
    }

    public bool HasVideoAdsAchievement()
    {
        // Order: Chartboost cached video, then UAds_ if assigned, otherwise the AdMob rewarded
        // video; when UAds_ is assigned but unavailable, AdMob is not checked.
        if (cbscript.HasCachedVideoAds())
        {
            return true;
        }
        else
        {
            if (UAds_ != null)
            {
                if (UAds_.IsUAdAvailable())
                {
                    return true;
                }
            }
            else
               if (admobscript.HasRewardBasedVideo_Available())
            {
                Debug.Log("HasRewardBasedVideo_Available");
                return true;
            }
        }
        return false;
    }
    public void Show_More_Apps()
    {
        ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
    }
    public void ShowHiddenObjectGames()
    {
        // Chain: Chartboost targeted ad; else, if no Chartboost ad is on screen, an AdMob
        // interstitial; else UAds_ or a Chartboost cross-promotion, and with UAds_ unassigned
        // nothing more is tried.
        if (cbscript.ShowTargetedAds()) return;

        if (!cbscript.IsAnyAdVisible())
        {
            if (admobscript.ShowInterstitial())
            {
                return;
            }
            if (UAds_ != null)
            {
                if (UAds_.IsUAdAvailable())
                {
                    UAds_.ShowUAd();
                }
                else
                {
                    cbscript.ShowCrossPromotionCampaign();
                }
            }
        }
    }

    public void ShowPauseAds()
    {
        // Appends on each call, so textBox keeps growing.
        textBox += cbscript.check_results();
        textBox += ("\nHasCachedVideoAds:") + cbscript.HasCachedVideoAds();
    }
    void Debugonscreen(string text)
    {
        textBox += (text);
    }
    public void ShowVideoAdsAchievement_Unawarded()
    {
        if (cbscript.HasCachedVideoAds())
        {
            cbscript.ShowVideoAds();
        }
    }
    public void ShowVideoAdsAchievement()
    {
        if (cbscript.HasCachedVideoAds())
        {
            cbscript.ShowVideoAds();
        }
        else
        {
            // With UAds_ unassigned and no Chartboost video cached, nothing is shown; otherwise
            // the last resort is the interstitial chain.
            if (UAds_ != null)
            {
                if (UAds_.IsUAdAvailable())
                {
                    UAds_.ShowUAd();
                }
                else if (admobscript.HasRewardBasedVideo_Available())
                {
                    admobscript.ShowRewardBasedVideo();
                }
                else
                {
                    ShowAdsMainMenu();
                }
            }
        }
    }

    public void ShowAdsMainMenu()
    {
        ShowHiddenObjectGames();
    }
    public void ShowAdsWithDelay()
    {
        StartCoroutine("DelayAds_", 1.0f);
    }
    public void ShowAdsWithDelay_V_Int()
    {
        StartCoroutine("DelayAds_Video_interstitial", 1.0f);
    }
    IEnumerator DelayAds_(float time_)
    {
        // Starting at 1.0f, this ends after about one second of deltaTime, roughly 60 frames at 60
        // fps.
        while (time_ < 2.0f)
        {
            time_ += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        ShowHiddenObjectGames();
    }
    IEnumerator DelayAds_Video_interstitial(float time_)
    {
        while (time_ < 2.0f)
        {
            time_ += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Prefers a rewarded video when any source reports one, else the interstitial chain.
        if (HasVideoAdsAchievement())
        {
            ShowVideoAdsAchievement();
        }
        else
        {
            ShowHiddenObjectGames();
        }
    }

    public void ShowUnityAds()
    {
        // Requires UAds_ to be assigned, as does SendAnalytics.
        if (UAds_.IsUAdAvailable())
        {
            UAds_.ShowUAd();
        }
    }
    public void SendAnalytics(int index_)
    {
        UAds_.SendAnalytics(index_);
    }
}
