/*
 * Runs the popup that pays out what was earned while the player was away. Enabling the popup
 * registers it with GameHandler and copies GameHandler's away-time cash and chicken values into
 * its texts. It also fills the silo images to show how long the player was gone. CollectReward
 * adds the cash, grants the chickens and closes the popup, while Close shuts it without paying
 * anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwayRewardManager : MonoBehaviour
{
    public Text rewardCash;
    public Text rewardChickens;
    GameHandler gameHandler;
    public Button collectRewardButton;
    public string awayRreward;
    public Image[] silosLevels;

    private void OnEnable()
    {
        // The lookup runs only the first time, because OnEnable fires again each time the popup is
        // shown.
        if (gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }
        gameHandler.PopUpManager(gameObject, true);
        InitValues();
        ManageSiloLevels();
    }

    private void Start()
    {

    }
    private void InitValues()
    {
        rewardChickens.text = gameHandler.totalAwayTimeChickens;
        Debug.Log("awayTimeCash " + gameHandler.awayTimeCash);

        // Cash values are held as strings here, so they are shown directly and added up with
        // PriceHandler.AddNumbers instead of numeric operators.
        rewardCash.text = gameHandler.awayTimeCash;
    }

    public void CollectReward()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.cashBoxReward);
        // Sound plays first, then the cash is added, then the chickens are granted, and the popup
        // closes last.
        gameHandler.currCash = PriceHandler.AddNumbers(gameHandler.currCash, gameHandler.awayTimeCash);
        gameHandler.AddAwayTimeChickens();
        gameHandler.PopUpManager(gameObject, false);     
    }

    public void Close()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.PopUpManager(gameObject, false);
        
    }

    /// <summary>
    /// Each silo stands for 60 units of away time. For example, totalAwayTime 150 gives index 2 and
    /// a fill of 0.5, so silos 0 and 1 are full and silo 2 is half full. totalAwayTime must stay
    /// below 60 times the number of silos so that index lands inside the array.
    /// </summary>
    void ManageSiloLevels()
    {
        int index = gameHandler.totalAwayTime / 60;
        float currentFill = gameHandler.totalAwayTime / 60f - index;

        // The fill is set on the first child's Image, not on the listed Image itself.
        silosLevels[index].gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = currentFill;

        // The silos before the current one are full.
        for (int i = 0; i < index; i++)
        {
            silosLevels[i].gameObject.transform.GetChild(0).gameObject.GetComponent<Image>().fillAmount = 1f;
        }
    }
}
