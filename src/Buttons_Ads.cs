/*
 * Forwards button presses and panel activation to whichever active object carries the "admob" tag,
 * using string-named SendMessage calls, and opens external store and social pages. The inspector
 * flags decide whether enabling the panel asks for a rewarded video at once, a main-menu ad after
 * a short delay, or both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Buttons_Ads : MonoBehaviour
{

    public bool videoAds_, interstitial_;
    bool adsshow;
    public GameObject ratebutton;
    float time_;
    void OnEnable()
    {
        time_ = 0.0f;
        adsshow = false;
        // Runs on every enable, so showing the panel again requests ads again.
        if (videoAds_)
        {
            ShowVideoAds();
        }
        if (interstitial_)
        {
            // The 1.0f seeds the counter, which climbs to 2.0, so about one second of frame time
            // passes before Gameover fires.
            StartCoroutine("DelayAds_", 1.0f);

        }
    }

    public void RateGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fruitgame");
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    public void FacebookLike()
    {
        Application.OpenURL("https://www.facebook.com/Example-Studio-0000000000000000/");
    }
    public void PrivacyPolicy()
    {
        Application.OpenURL("https://www.facebook.com/notes/example-studio/privacy-policy/0000000000000000");
    }
    public void Gameover()
    {
        GameObject go = GameObject.FindGameObjectWithTag("admob");
        // With no active tagged object, no ad is requested.
        if (go != null)
        {
            go.SendMessage("ShowAdsMainMenu");
        }
    }
    public void ShowVideoAds()
    {
        GameObject go = GameObject.FindGameObjectWithTag("admob");
        if (go != null)
        {
            go.SendMessage("ShowVideoAdsAchievement");
        }
    }
    public void CasheAds()
    {
        GameObject go = GameObject.FindGameObjectWithTag("admob");
        if (go != null)
        {
            go.SendMessage("CacheInterstitialNew");
        }
    }
    IEnumerator DelayAds_(float time_)
    {
        while (time_ < 2.0f)
        {
            time_ += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        Gameover();
    }
}
