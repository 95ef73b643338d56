/*
 * Drives ad prompts by sending named messages to whichever scene object carries the "admob" tag,
 * and by asking that object's adshandler whether a rewarded video is ready. Start schedules a
 * repeating check only when such an object exists. Each check asks for an interstitial to be
 * cached and, if a video is available, queues a "VideoAds" notification through the PopUpHandler.
 * The other public methods are one-shot requests meant for UI buttons, and Close hides the
 * watch-video popup through GameHandler.
 */
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public PopUpHandler popUpHandler;
    public GameObject watchVideoPopUp;
    private adshandler adshandler_;
    public float startTime;
    public float recallTime;
    GameHandler gameHandler;

    private void Awake()
    {
        if (gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }
    }

    private void Start()
    {
        // Without an ads object nothing is scheduled, so no notifications ever appear in that
        // session.
        GameObject admob_ = GameObject.FindGameObjectWithTag("admob");
        if (admob_ == null)
        {
            return;
        }
        adshandler_ = admob_.GetComponent<adshandler>();
        // The first check fires startTime seconds after Start and then repeats every recallTime
        // seconds. The method is called by its string name, so renaming WatchVideoNotification
        // breaks the schedule.
        InvokeRepeating("WatchVideoNotification", startTime, recallTime);
    }

    void WatchVideoNotification()
    {
        //For AdMob
        Debug.Log("CasheAds  WatchVideoNotification");
        CasheAds();
        //For adc
        if (adshandler_ != null && adshandler_.HasVideoAdsAchievement())
        {
            popUpHandler.AddNewNotification("VideoAds", null, 6, 0f, false);
        }

    }

    public void CasheAds()
    {
        //AdMob
        GameObject admob_ = GameObject.FindGameObjectWithTag("admob");
        if (admob_ != null)
        {
            // SendMessage calls a method by this exact name on every component of the ads object,
            // so the receiving method names must match.
            admob_.SendMessage("CacheInterstitialNew");
        }
    }
    public void ShowVideoAds()
    {
        //AdMob
        GameObject admob_ = GameObject.FindGameObjectWithTag("admob");
        if (admob_ != null)
        {
            admob_.SendMessage("ShowVideoAdsAchievement");
        }         
    }

    public void showad()
    {
        GameObject admob_ = GameObject.FindGameObjectWithTag("admob");
        if (admob_ != null)
        {
            admob_.SendMessage("ShowAdsMainMenu");
        }
    }

    public void Close()
    {
        gameHandler.PopUpManager(watchVideoPopUp, false);
    }
}
