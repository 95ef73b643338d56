/*
 * Controls the boost popup. Each time the popup is enabled it registers itself as open with
 * GameHandler, and Close registers it as closed. It also offers button hooks that ask the object
 * tagged "admob" to cache an interstitial, show a rewarded video or show the main-menu ad, all
 * through SendMessage by method name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boost : MonoBehaviour
{
    GameHandler gameHandler;

    public BoostManager boostManager;

    public Button hatcheryBonus;
    public Button Cash2xBonus;
    public Button WARP1Bonus;
    public Button WARP8Bonus;
    public Button golderEggs;

    private void OnEnable()
    {        
        // The GameHandler is looked up only once and reused on every later enable.
        if (gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }
        gameHandler.PopUpManager(gameObject, true);
        InitButtons();
    }

    private void InitButtons()
    {
    }

    public void Close()
    {
        gameHandler.PopUpManager(gameObject,false);
    }

    public void CasheAds()
    {
        //AdMob
        GameObject admob_ = GameObject.FindGameObjectWithTag("admob");
        // If no object carries the "admob" tag, each of these ad calls does nothing.
        if (admob_ != null)
        {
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
}
