/*
 * Every two seconds, compares the fleet capacity with the pre-mint laying rate and, above a 0.90
 * fill, shows the full alert; otherwise it hides the alert.
 */
using UnityEngine;

public class TransportPlacement : MonoBehaviour {

    public TransportManager transportManager;
    public GameHandler gameHandler;

    public GameObject alert;
    public PopUpHandler popUpHandler;

    // Start is called before the first frame update
    void Start() {
        InvokeRepeating("CreateAlert",2.0f,2.0f);
    }

    // Update is called once per frame
    void Update() {

        
    }

    private void CreateAlert() {

        if (PriceHandler.GetFillAmmount(transportManager.totalVehicleCapacity,gameHandler.layingRate_PreMint) > 0.90f) {

            // Checking activeSelf sends the notification only once when the alert turns on, not on
            // every two-second check.
            if (!alert.activeSelf) {
                popUpHandler.AddNewNotification("HouseIsFull", null, 3);
                alert.SetActive(true);
            }
        
        }else {
            alert.SetActive(false);
        }
    }
}
