/*
 * Hen housing panel that shows combined house capacity against hens. On enable it registers with
 * PopUpManager and fills the bar and the capacity text. Capacity is summed as number strings
 * through PriceHandler, taking the houseCapacity entry for each lot's stored level. Opening the
 * upgrade panel closes this one first.
 */
using UnityEngine;
using UnityEngine.UI;

public class HousingManager : MonoBehaviour
{
    public GameObject houseUpgrade;
    private GameHandler gameHandler;
    
    public GameObject[] lotBox;

    public Image bar;
    public Text maxCapacity;


    void OnEnable()
    {
        
        if (gameHandler == null)
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        gameHandler.PopUpManager(this.gameObject, true);
        InitPanel();
    }
    
    // Use this for initialization
    void Start()
    {

    }

    void InitPanel()
    {
        bar.fillAmount = PriceHandler.GetFillAmmount(TotalCapacity(), gameHandler.TotalCapacityHens()); 
        maxCapacity.text = PriceHandler.PriceConverter(TotalCapacity());
        // Enables the Collider on gameHandler._collider each time the panel opens.
        gameHandler._collider.GetComponent<Collider>().enabled = true;

    }

    string TotalCapacity()
    {
        string totalCapacity = "0";

        // Only lots 0 to 3 are counted; a lot with stored level 0 has no house and adds nothing.
        for (int i = 0; i < 4; i++)
        {
            if (PlayerPrefs.GetInt("HouseSlot" + i.ToString(), 0) > 0)
                totalCapacity = PriceHandler.AddNumbers(totalCapacity, gameHandler.houseCapacity[PlayerPrefs.GetInt("HouseSlot" + i.ToString(), 0) - 1]);

        }

        return totalCapacity;
    }

    public void OpenUpgradePanel()
    {
        gameHandler.PopUpManager(this.gameObject, false);
        houseUpgrade.SetActive(true);
    }

    public void Close()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        Debug.Log("Close");
        gameHandler.PopUpManager(this.gameObject, false);
    }

    string InitVales()
    {
        int totalCapacity = 0;
        // Same sum as TotalCapacity but with int arithmetic, looping over as many lots as
        // houseCapacity has entries; every entry used must parse as an int.
        for (int i = 0; i < gameHandler.houseCapacity.Length; i++)
        {
            int houseSlot = PlayerPrefs.GetInt("HouseSlot" + i.ToString(), 0);
            if (houseSlot > 0)
            {
                totalCapacity += int.Parse(gameHandler.houseCapacity[houseSlot - 1]);
            }
        }
        return totalCapacity.ToString();
    }

   
    
}
