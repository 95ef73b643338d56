/*
 * Drives prestige progress: from Start, AddSoleEggs runs every timeIncrement seconds and raises
 * fillLevel_SoleEgg by one until it reaches soleEggCompleteRange. At that point it adds one egg to
 * the saved CurrentPrestige string and restarts from "0".
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestigeManager : MonoBehaviour
{
    GameHandler gameHandler;
    public string fillLevel_SoleEgg;
    public float timeIncrement;
    public string soleEggCompleteRange;
    public float fillBarValue;
    public string currPrestigeEggs_;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("AddSoleEggs", 0f, timeIncrement);
        currPrestigeEggs_ = PlayerPrefs.GetString("CurrentPrestige", "0");
    }

    void AddSoleEggs()
    {
        // Counts up while the range is strictly greater. For example, with range "3" the first
        // three calls raise the level to 1, 2 and 3 and update the bar, and the fourth finds 3 not
        // greater and banks an egg.
        if(PriceHandler.IsPriceGreater(soleEggCompleteRange, fillLevel_SoleEgg))
        {
            
            fillLevel_SoleEgg = PriceHandler.AddNumbers(fillLevel_SoleEgg , "1");
            fillBarValue = PriceHandler.GetFillAmmount(soleEggCompleteRange, fillLevel_SoleEgg);
            PlayerPrefs.SetFloat("LastPrestigeLevel", fillBarValue);
        }
        else
        {
            PlayerPrefs.SetString("CurrentPrestige", PriceHandler.AddNumbers( PlayerPrefs.GetString("CurrentPrestige", "0") , "1"));
            currPrestigeEggs_ = PlayerPrefs.GetString("CurrentPrestige", "0");
            fillLevel_SoleEgg = "0";
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GameHandler.gameState = GameHandler.gameStates.normelState;
        if (gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }
        gameHandler.BlurEffect(false);
    }
}
