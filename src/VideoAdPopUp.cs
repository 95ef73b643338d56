/*
 * Reward popup that, on enable, registers with the popup manager and sets the reward to 0.01 of
 * the farm value. WatchVideo plays a sound, adds the reward to cash, asks an object tagged admob
 * to show a video through SendMessage, and closes. Close shuts it without a reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoAdPopUp : MonoBehaviour {
    private GameHandler gameHandler;

    private string rewardCash;
    public Text cashText;

    void Start() {
        
    }

    private void OnEnable() {

        if (gameHandler == null) {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }

        gameHandler.PopUpManager(this.gameObject,true);

        // The reward is one percent of the current farm value, computed again on each opening.
        rewardCash = PriceHandler.priceMultiplier(gameHandler.FarmValue(),0.01f);

        cashText.text = PriceHandler.PriceConverter(rewardCash);

    }

    // Update is called once per frame
    void Update() {
        
    }

    public void WatchVideo() {

        gameHandler.audio_.PlayOneShot(gameHandler.cashBoxReward);

        gameHandler.currCash = PriceHandler.AddNumbers(gameHandler.currCash,rewardCash);
        // Cash is credited before the ad request, so the reward arrives even when no admob object
        // exists.
        ShowVideoAds();

        gameHandler.PopUpManager(gameObject,false);
    }

    public void ShowVideoAds() {
        GameObject admobobj = GameObject.FindGameObjectWithTag("admob");
        if (admobobj != null) {
            admobobj.SendMessage("ShowVideoAdsAchievement");
        }
    }

    public void Close() {
        gameHandler.PopUpManager(gameObject,false);
    }
}
