/*
 * Routes a tap on a building to its panel: Selectbuilding reads buildingName and opens the
 * matching GameHandler panel, or hands this object to PopUpHandler.NotificationOnClick. Unknown
 * names do nothing.
 */
using UnityEngine;

public class OnClick : MonoBehaviour {

    GameHandler gameHandler;
    PopUpHandler popUpHandler;
    public string buildingName;

	void Start ()
    {

        gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        // Needs an object tagged "Canvas" that carries a PopUpHandler.
        popUpHandler = GameObject.FindWithTag("Canvas").GetComponent<PopUpHandler>();

    }

	public void Selectbuilding ()
    {
        _OnMouseDown(buildingName);
	}
    void _OnMouseDown( string tagValue)
    {
        if (tagValue == "Transport")
        {
            gameHandler.vehicleHolder.SetActive(true);
        }
        else if (tagValue == "Lab")
        {
            gameHandler.labUpgrades.gameObject.SetActive(true);
        }
        else if (tagValue == "CashBox")
        {
            popUpHandler.NotificationOnClick(this.gameObject);
        }
        else if (tagValue == "NewsPaper")
        {
            gameHandler.cashBoxPopUp.SetActive(true);
            // The newspaper is destroyed after it opens the cash box popup, so it works only once.
            Destroy(this.gameObject);
        }
        else if (tagValue == "Silo")
        {
            gameHandler.grainSilo.SetActive(true);
        }
        else if (tagValue == "Habitate")
        {
            gameHandler.henHousing.SetActive(true);
        }
    }
}
