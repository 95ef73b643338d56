/*
 * Sets up one boost button inside the boost popup each time it is enabled. It reads its price from
 * BoostManager.boostCost at boostNumber and shows that price. It then decides whether the button
 * responds: golden-egg boosts accept clicks only when GameHandler holds enough eggs, and video
 * boosts are interactable only when the ads object reports that a rewarded video is available.
 */
using UnityEngine;
using UnityEngine.UI;

public class Boosters : MonoBehaviour
{
    GameHandler gameHandler;
    public int boostNumber;
    public Button _button;
    public Text eggText;
    public int cost;
    public bool boostType;//-False = cash, true = golden
    public BoostManager boostManager;
    private adshandler adshandler_;

    private void OnEnable()
    {
        if (gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }
        //For the ads
        GameObject admob_ = GameObject.FindGameObjectWithTag("admob");
        if (admob_ != null)
        {
            // adshandler_ stays null when there is no ads object, and then a video button's state
            // is left untouched.
            adshandler_ = admob_.GetComponent<adshandler>();
        }

        InitValues();
        // Affordability is checked again on each enable, because the egg count changes between
        // openings.
        InitButton(gameHandler.goldEggs >= boostManager.boostCost[boostNumber]);
    }

    void Awake()
    {
    }

    private void InitValues()
    {
        Debug.Log("gameHandler.goldEggs " + gameHandler.goldEggs);
        cost = boostManager.boostCost[boostNumber];
        eggText.text = cost.ToString();
    }

    private void InitButton(bool state)
    {
        if (boostType)
        {
            // Golden boosts are blocked by turning off the image's raycast target, so the button
            // looks unchanged but ignores clicks.
            _button.gameObject.GetComponent<Image>().raycastTarget = state;
        }
        else
        {
            if (adshandler_ != null)
            {
                _button.interactable = adshandler_.HasVideoAdsAchievement();
            }            
        }

    }
}
