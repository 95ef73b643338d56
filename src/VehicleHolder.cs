/*
 * Fleet popup that, on each enable, registers with GameHandler's popup manager, restarts a
 * once-per-second capacity bar refresh and shows lot entries up to fleetSize plus the saved Fleet
 * bonus. Every frame it prints the total capacity as eggs per minute.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleHolder : MonoBehaviour {

    private GameHandler gameHandler;
    private TransportManager transportManager;

    public Text shippingRate;

    public Image bar; 

    public GameObject[] vehicleLot;

    public float fleetSize;

    private void OnEnable() {
        if (gameHandler == null) {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
            // TransportManager is looked up inside the same null check, so it is found only on the
            // first enable.
            transportManager = transform.GetComponentInParent<TransportManager>();

        }

        gameHandler.PopUpManager(this.gameObject,true);

        // Updates the bar once per second from the current total capacity; an earlier opening's
        // repeat is cancelled first.
        CancelInvoke("BarManager");
        InvokeRepeating("BarManager",0f,1f);

        InitSolots();
    }
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {

        shippingRate.text = "" + transportManager.totalVehicleCapacity + " EGGS/MIN";

    }

    private void InitSolots() {

        for (int i = 0; i < vehicleLot.Length; i++) {

            // With fleetSize 2 and a saved Fleet of 1, lots 0 to 2 are shown and the rest are
            // hidden.
            if (i < fleetSize + PlayerPrefs.GetFloat("Fleet",0)) {
                vehicleLot[i].SetActive(true);
            }else {
                vehicleLot[i].SetActive(false);
            }
        }
    }

    public void Close() {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.PopUpManager(gameObject,false);
    }


    public void BarManager() {
       // The bar shows the ratio between total vehicle capacity and the laying rate.
       bar.fillAmount =  PriceHandler.GetFillAmmount(transportManager.totalVehicleCapacity, gameHandler.layingRate_PreMint);
    }
}
