/*
 * Copies GameHandler values into the top bar every frame: gold eggs, hen count, cash and
 * per-second earnings shortened by PriceConverter, and the refill bar. Start sets the egg button
 * sprite from the saved Egg Level, which must be a valid index into egg.eggDetails.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarManager : MonoBehaviour
{

    GameHandler gameHandler;
    public Text activeHen;
    public Text currCash;
    public Text cashPerSec;
    public Image reFillBar;
    public Text goldenEggs;

    public GameObject eggButton;
    public Egg egg;
    
    void Start()
    {
        gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        eggButton.GetComponent<Image>().sprite = egg.eggDetails[PlayerPrefs.GetInt("Egg Level")].eggImage;
    }

    void InitValues()
    {
        activeHen.text = gameHandler.totalHens;
    }

    // Update is called once per frame
    void Update()
    {
        goldenEggs.text = gameHandler.goldEggs.ToString();
        activeHen.text = gameHandler.totalHens;
        cashPerSec.text = PriceHandler.PriceConverter( gameHandler.earningPerSec) + "/sec";
        currCash.text = PriceHandler.PriceConverter( gameHandler.currCash);
        reFillBar.fillAmount = gameHandler.fillAmountValue;

        // At a fill of 0.2 or below the bar takes the first colour; above that it takes the
        // second.
        if (reFillBar.fillAmount <= 0.2f)
        {
            reFillBar.color = new Color(0.84705883f, 0.007843138f, 0.007843138f);
        }
        else
        {
            reFillBar.color = new Color(0.09019608f, 0.6784314f, 0.03137255f);
        }
    }
}
