/*
 * Upgrade panel for the lot in TransportManager.currActiveLot; on each enable it registers as an
 * open popup and shows only the vehicle cards above that lot's saved level.
 */
using UnityEngine;

public class VehicleUpgradePanel : MonoBehaviour {
    private TransportManager transportManager;
    public GameObject[] availVehicle;

    private GameHandler gameHandler;
    private void OnEnable() {

        if (gameHandler == null) {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }
        if (transportManager == null) {
            transportManager = transform.GetComponentInParent<TransportManager>();
        }
        gameHandler.PopUpManager(this.gameObject,true);
        VehicleStates();
    }

    // Start is called before the first frame update
    void Start() {
        
    }

    private void VehicleStates() {

        for (int i = 0; i < availVehicle.Length; i++)
        {
            Debug.Log(PlayerPrefs.GetInt("VehicleSlot" + transportManager.currActiveLot, 0));
            // If the lot's saved value is 2, cards for levels 1 and 2 are hidden and levels 3 and
            // up are shown; an empty lot (0) shows every card.
            if (PlayerPrefs.GetInt("VehicleSlot" + transportManager.currActiveLot, 0) >= availVehicle[i].GetComponent<VehicleUpgrade>().VechicleLevel) {
                availVehicle[i].SetActive(false);
            }
            else {
                availVehicle[i].SetActive(true);
            }

        }

    }

    public void Close() {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.PopUpManager(gameObject,false);
    }
}
