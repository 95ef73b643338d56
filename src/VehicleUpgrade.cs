/*
 * Card for one purchasable vehicle level, VechicleLevel, counted from 1. On enable it fills in the
 * name, image, capacity and price from vehicleCenter[VechicleLevel-1], and it enables the buy
 * button only when current cash passes the price check. Upgrade replaces the vehicle in the active
 * lot, deducts the price, reopens the fleet popup, closes the upgrade panel and recalculates total
 * capacity.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleUpgrade : MonoBehaviour {

    public Text vehicleName;
    public Image vehicleImage;
    public Text capacity;
    public Button upgrade;
    public Button upgradeVehicle;
    public Text vehiclePrice;

    public int VechicleLevel;

    public string price;
    private TransportManager transportManager;
    private int houseLevel;
    private GameHandler gameHandler;

    private void OnEnable() {

        if (gameHandler == null) {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }
        if (transportManager == null) {
            transportManager = transform.GetComponentInParent<TransportManager>();
        }


        // InitValues sets price, so it must run before the cash check on the next line.
        InitValues();

        upgradeVehicle.interactable = PriceHandler.IsPriceGreater(gameHandler.currCash, price);
    }

    public void Upgrade() {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        // The one-based level becomes BuyVehicle's zero-based index; BuyVehicle saves it back as
        // VechicleLevel.
        transportManager.BuyVehicle(VechicleLevel - 1, transportManager.currActiveLot);

        gameHandler.currCash = PriceHandler.SubtractNumbers(gameHandler.currCash, price);

        transportManager.vehicleHolder.SetActive(true);

        gameHandler.PopUpManager(transportManager.upgradePanel,false);
        // Total capacity is recalculated only after BuyVehicle has saved the new level.
        UpdateVehicleCapacity();
    }

    void Start() {
        ChangeTextColor();

    }

    private void ChangeTextColor() {
        vehicleName.color = Color.black;
        capacity.color = Color.black;
    }

    private void InitValues() {

        vehicleImage.sprite = transportManager.vehicleCenter[VechicleLevel-1].vehicleImage;
        vehicleName.text = transportManager.vehicleCenter[VechicleLevel - 1].vehicleName;
        capacity.text = PriceHandler.PriceConverter(transportManager.vehicleCenter[VechicleLevel - 1].vehicleCapacity);
        vehiclePrice.text = PriceHandler.PriceConverter( transportManager.vehicleCenter[VechicleLevel - 1].price );

        price = transportManager.vehicleCenter[VechicleLevel - 1].price;
    }

    private void UpdateVehicleCapacity() {
        transportManager.TotalVehicleCapacity();
    }
}
