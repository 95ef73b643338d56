/*
 * Popup listing the house levels for the lot in gameHandler.currActiveLot; on enable it registers
 * with PopUpManager and hides every level the lot already has.
 */
using UnityEngine;

public class HouseUpgradePanel : MonoBehaviour
{
    private GameHandler gameHandler;
    public GameObject[] house;

    void OnEnable()
    {

        if(gameHandler == null)
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        gameHandler.PopUpManager(this.gameObject, true);
        HouseStates();
    }

    void Start()
    {

    }

    void HouseStates()
    {
        for (int i = 0; i < house.Length; i++)
        {
            // Each entry's name is its level number, so a stored level of 2 hides "1" and "2" and
            // shows "3".
            if (PlayerPrefs.GetInt("HouseSlot" + gameHandler.currActiveLot, 0) >= int.Parse(house[i].name))
                house[i].SetActive(false);
            else
                house[i].SetActive(true);
        }
    }

    public void Close()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.PopUpManager(this.gameObject, false);
        // Closing returns to the hen housing panel.
        gameHandler.henHousing.SetActive(true);
        
    }

}
