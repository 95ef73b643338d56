/*
 * Runs the transport yard by spawning the owned vehicles and two delivery vehicles at posit[0],
 * then releasing them onto the road one at a time on timers. Ownership is kept in PlayerPrefs keys
 * "VehicleSlot"+lot, where 0 means empty and n means prefab Vehicle[n-1]. OnEnable rebuilds the
 * capacities and the depot model. Start finds GameHandler, spawns the vehicles and sums capacity
 * before it starts the timers. VehicleTransformation toggles isTransportVehicleActive and fills
 * packageHolder, and the upgrade UI calls BuyVehicle and then TotalVehicleCapacity.
 */
using UnityEngine;

public class TransportManager : MonoBehaviour {
    public GameObject[] totalVehicleSlot;
    /// <summary>
    /// Holds the spawned instance for each lot, or null for an empty lot; lot 0 starts active and
    /// the others stay inactive until VehicleManager releases them.
    /// </summary>
    public GameObject[] holdVehicle;
    public GameObject[] Vehicle;

    public GameObject vehicleHolder;
    public GameObject upgradePanel;

    public Sprite[] vehicleImages;
    public string[] vehicleName;

    public Vector3[] posit;

    /// <summary>
    /// This is the lot that the upgrade panel shows and that VehicleUpgrade buys into.
    /// </summary>
    public int currActiveLot;

    public int currVehicle;

    private float timeCalculate;
    public float nextVehicleTime;

    [System.Serializable]
    public struct transport {
        public string vehicleName;
        public string vehicleCapacity;
        public Sprite vehicleImage;
        public string price;
        
    }
    /// <summary>
    /// Lot of the vehicle that VehicleManager last sent out; InitVehicles resets it to 0.
    /// </summary>
    private int nextvehicle;
    public string totalVehicleCapacity;
    public string eggsLayingRate;
    public string totalEggs;
    private GameHandler gameHandler;

    private void OnEnable() {
        GetVehicleCapacity();
        InitTransportDepot();
    }
    // Start is called before the first frame update
    void Start() {
        Init();
        InitVehicles();
        InitDeliveryVehicle();
        TotalVehicleCapacity();
        // Division binds first, so with nextVehicleTime 10 and a saved VehicleSpeed of 200,
        // VehicleManager runs every 10 - 2 = 8 seconds.
        InvokeRepeating("VehicleManager", (nextVehicleTime-PlayerPrefs.GetFloat("VehicleSpeed",0)/100), (nextVehicleTime - PlayerPrefs.GetFloat("VehicleSpeed", 0) / 100));
        InvokeRepeating("CashBoxVehicleManager", cashArrivelTime, cashArrivelTime);
    }

    // Update is called once per frame
    void Update() {

        // timeCalculate grows only while no transport vehicle is on the road, and it stops once it
        // passes cashArrivelTime.
        if (timeCalculate > cashArrivelTime) {
        }
        else {
            if (!isTransportVehicleActive) {
                timeCalculate += Time.deltaTime;
            }
        }

    }

    private void Init() {

        if (gameHandler == null) {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }

    }

    public void GetVehicleCapacity() {

        // Capacities are recomputed from the basic values on every enable, so the bonus never
        // compounds; a saved VehicleCapacity of 50 gives a factor of 1.5. vehicleCenter needs at
        // least as many entries as vehicleCapacityBasic.
        for (int i = 0; i < vehicleCapacityBasic.Length; i++) {
            vehicleCenter[i].vehicleCapacity = PriceHandler.priceMultiplier(vehicleCapacityBasic[i], (1+ PlayerPrefs.GetFloat("VehicleCapacity",0)/100));
        }
    }

    public int Level;
    public GameObject[] transportDepot;
    public Transform transportDepotPos;
    public GameObject transportDepotHolder;
    public string[] upgradeValue;

    public int upgradeLevel;
    public void InitVehicles() {

        // An empty lot 0 is given the first vehicle (saved as 1), so a fresh save starts with one
        // vehicle.
        if (PlayerPrefs.GetInt("VehicleSlot" + 0, 0) == 0) {
            PlayerPrefs.SetInt("VehicleSlot" + 0 , 1);

        }
        // Vehicle.Length serves as the lot count here, so holdVehicle must be at least that long.
        for (int i = 0; i < Vehicle.Length; i++) {

            int save = PlayerPrefs.GetInt("VehicleSlot" + i,0);

            if (save > 0) {
                // Every owned vehicle spawns at the road start point; as in BuyVehicle, only lot 0
                // shows at once.
                holdVehicle[i] = Instantiate(Vehicle[save - 1],posit[0],Quaternion.identity);
                if (i > 0) {
                    holdVehicle[i].SetActive(false);
                }

            }
        }
        nextvehicle = 0;
    }

    public GameObject[] deliveryVehicle;
    public GameObject[] deliveryVehicleHolder;

    public GameObject cashBox;
    public GameObject newspaper;
    public float cashArrivelTime;
    public float newsdeliveryArrivelTime;

    /// <summary>
    /// VehicleTransformation.DropPackage stores each dropped package in the first null entry.
    /// </summary>
    public GameObject[] packageHolder;


    /// <summary>
    /// VehicleTransformation sets this as a vehicle is enabled and clears it as one is disabled.
    /// </summary>
    public bool isTransportVehicleActive = false;
    public Transform[] packageHolderPos;
    public GameObject alert;

    public PopUpHandler popUpHandler;
    private void InitDeliveryVehicle() {

        for (int i = 0; i < deliveryVehicle.Length; i++) {
            deliveryVehicleHolder[i] = Instantiate(deliveryVehicle[i],posit[0],Quaternion.identity);
            deliveryVehicleHolder[i].SetActive(false);

        }
    }
    /// <summary>
    /// vehicleLevel is a zero-based index into Vehicle and is saved as vehicleLevel + 1; passing
    /// Vehicle.Length changes nothing. The lot's old instance is destroyed before the new one is
    /// spawned at posit[0].
    /// </summary>
    public void BuyVehicle(int vehicleLevel,int lotNumber) {

        if (Vehicle.Length != vehicleLevel) {

            Destroy(holdVehicle[lotNumber]);
            holdVehicle[lotNumber] = Instantiate(Vehicle[vehicleLevel], posit[0], Quaternion.identity);
            PlayerPrefs.SetInt("VehicleSlot" + lotNumber, (vehicleLevel + 1));

            if (lotNumber > 0) {
                holdVehicle[lotNumber].SetActive(false);
            }
        }
    }

    public string[] vehicleCapacityBasic;
    public transport[] vehicleCenter;

    private void CashBoxVehicle() {

    }

    private void CashBoxVehicleManager() {

        // Index 0 is the cash box vehicle and index 1 is the news vehicle; VehicleManager reads
        // both, so deliveryVehicle needs at least two entries.
        deliveryVehicleHolder[0].transform.position = posit[0];
        deliveryVehicleHolder[0].SetActive(true);
    }

    public void ActiveNewsVehicle() {
        deliveryVehicleHolder[1].transform.position = posit[0];
        deliveryVehicleHolder[1].SetActive(true);
    }

    private void VehicleManager() {

        // No lot vehicle is released while a delivery vehicle or any lot vehicle is still active.
        if (deliveryVehicleHolder[0].activeSelf) {
            return;
        }

        if (deliveryVehicleHolder[1].activeSelf) {
            return;
        }

        if (holdVehicle.Length > nextvehicle) {
            for (int i = 0; i < holdVehicle.Length; i++) {

                if (holdVehicle[i] != null) {
                    if (holdVehicle[i].activeSelf) {
                        return;

                    }
                }

            }

            // Round robin moves to the next lot and wraps to 0 at the end or at the first empty
            // lot, so lots after a gap are never reached. With lots 0 and 1 owned and nextvehicle
            // at 1, lot 2 is null and lot 0 goes next.
            if (nextvehicle + 1 >= holdVehicle.Length || holdVehicle[nextvehicle + 1] == null) {
                nextvehicle = 0;
            }
            else {
                nextvehicle++;
            }

        }
        else {
            Debug.Log("nextVehicle " + nextvehicle);
            nextvehicle++;
        }

        holdVehicle[nextvehicle].SetActive(true);
        holdVehicle[nextvehicle].transform.position = posit[0];
    }

    public void TotalVehicleCapacity() {
        totalVehicleCapacity = "0";

        for (int i = 0; i < vehicleCenter.Length; i++) {

            // vehicleCenter.Length serves as the lot count; each owned lot adds the capacity of
            // its level, so saved values 1 and 3 add vehicleCenter[0] and vehicleCenter[2].
            if (PlayerPrefs.GetInt("VehicleSlot" + i, 0) > 0) {
                totalVehicleCapacity = PriceHandler.AddNumbers(totalVehicleCapacity, vehicleCenter[PlayerPrefs.GetInt("VehicleSlot" + i, 0) - 1].vehicleCapacity);

            }

        }

    }

    /// <summary>
    /// Replaces the depot model with the one for the saved level, at the holder's local origin, then
    /// advances upgradeLevel.
    /// </summary>
    private void InitTransportDepot() {
        Destroy(transportDepotHolder);
        transportDepotHolder = Instantiate(transportDepot[PlayerPrefs.GetInt("TransportDepotLevel", 0)]);
        transportDepotHolder.transform.parent = transportDepotPos.transform;
        transportDepotHolder.transform.localPosition = new Vector3(0,0);
        
        // This runs on every enable, so upgradeLevel counts enables; UpgradeTransportDepot resets
        // it from the saved level.
        upgradeLevel++;
    }

    public void UpgradeTransportDepot() {

        // The next level is the saved level + 1, and transportDepot must hold a model at that
        // index; the level is saved only after the new model is placed.
        upgradeLevel = PlayerPrefs.GetInt("TransportDepotLevel", 0) + 1;

        Destroy(transportDepotHolder);
        transportDepotHolder = Instantiate(transportDepot[upgradeLevel]);
        transportDepotHolder.transform.parent = transportDepotPos.transform;
        transportDepotHolder.transform.localPosition = new Vector3(0, 0);

        PlayerPrefs.SetInt("TransportDepotLevel", upgradeLevel);
    }

}
