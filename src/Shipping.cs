/*
 * Represents one vehicle slot in the shipping list. A saved VehicleSlot value of 0 for this
 * slotNumber sends OnEnable to the availability check. Any other value is one more than the index
 * of the hired vehicle in transportManager.vehicleCenter, which InitVehicleSlot uses to show its
 * image, name and shortened capacity. HireVehicle records this slot as active, closes the vehicle
 * list and opens the upgrade panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shipping : MonoBehaviour
{
    public Text vehicleName;
    public Image vehicleImage;
    public Text capacity;

    public Button upgrade;
    public Button hireVehicleButton;

    public GameObject vehicleLock;
    public GameObject emptySlotImage;
    public int slotNumber;

    GameHandler gameHandler;
    TransportManager transportManager;

    void OnEnable()
    {
        if (transportManager == null)
        {
            
            // Found among the parents, so the slot must sit under the TransportManager object.
            transportManager = transform.GetComponentInParent<TransportManager>();
        }

        if (gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }

        if (PlayerPrefs.GetInt("VehicleSlot" + slotNumber.ToString() , 0) != 0)
        {                        
            InitVehicleSlot();
        }
        else
        {            
            IsSlotAvailable();
        }
    }

    void Start()
    {
        ChangeTextColor();
    }

    void ChangeTextColor()
    {
        vehicleName.color = Color.black;
        capacity.color = Color.black;
    }

    public void InitVehicleSlot()
    {
        vehicleLock.SetActive(false);
        emptySlotImage.SetActive(false);
        vehicleImage.sprite = transportManager.vehicleCenter[PlayerPrefs.GetInt("VehicleSlot" + slotNumber.ToString(), 0) - 1].vehicleImage;
        vehicleName.text = transportManager.vehicleCenter[PlayerPrefs.GetInt("VehicleSlot" + slotNumber.ToString(), 0) - 1].vehicleName;
        capacity.text = PriceHandler.PriceConverter( transportManager.vehicleCenter[PlayerPrefs.GetInt("VehicleSlot" + slotNumber.ToString(), 0) - 1].vehicleCapacity );
        
    }
    
    public void HireVehicle()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        transportManager.currActiveLot = slotNumber;
        gameHandler.PopUpManager(transportManager.vehicleHolder, false);
        transportManager.upgradePanel.SetActive(true);
    }

    void IsSlotAvailable()
    {
        // Hides the empty-slot image when the previous slot's saved value is greater than this
        // one's; for slot 0 the key read is VehicleSlot-1, which defaults to 0.
        if(PlayerPrefs.GetInt("VehicleSlot" + (slotNumber - 1).ToString(), 0) > PlayerPrefs.GetInt("VehicleSlot" + (slotNumber).ToString(), 0))
        {
            emptySlotImage.SetActive(false);
        }
    }

    public void UpgradePlanel()
    {        
    }
}
