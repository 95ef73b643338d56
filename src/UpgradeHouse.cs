/*
 * One purchasable house level in the upgrade popup; its GameObject name is the 1-based level. On
 * enable it fills in the image, the name with its capacity and the price. The button is enabled
 * only when GameHandler.currCash passes PriceHandler.IsPriceGreater against price. Upgrade builds
 * that level on gameHandler.currActiveLot, charges cash, raises the price and returns to hen
 * housing.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeHouse : MonoBehaviour
{
    

    public Image houseImage;
    public Text houseName;
    public Text houseRange;

    public Button upgradeButton;
    public Text housePrice;
    public string price;
    public string houseCapacity;
    int houseLevel;


    private GameHandler gameHandler;

    private void OnEnable()
    {
        if (gameHandler == null)
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();

        // A name of "3" reads entry 2 of houseImages, houseCapacity and houseName.
        houseImage.sprite = gameHandler.houseImages[int.Parse(this.gameObject.name) - 1];

        houseCapacity = gameHandler.houseCapacity[int.Parse(this.gameObject.name) - 1];
        
        houseName.text = gameHandler.houseName[int.Parse(this.gameObject.name) -1] + " " +PriceHandler.PriceConverter( houseCapacity);
        housePrice.text = price;

        // Overwrites the raw price set on the line above with its formatted form.
        housePrice.text = PriceHandler.PriceConverter( price);
        upgradeButton.interactable = PriceHandler.IsPriceGreater(gameHandler.currCash, price);
    }

    void Start()
    {
        ChangeTextColor();
    }

    void ChangeTextColor()
    {
        houseName.color = Color.black;
        houseRange.color = Color.black;
    }


    public void Upgrade()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        // Passes the 0-based level index together with the lot chosen in LotBox.
        gameHandler.CreateHouse(int.Parse(this.gameObject.name) -1, gameHandler.currActiveLot);
        // Charged at the old price; the raised price below is held only in this field and is not
        // saved to PlayerPrefs here.
        gameHandler.currCash = PriceHandler.SubtractNumbers(gameHandler.currCash, price);
        // The price rises by 1 percent with each purchase, e.g. 1000 becomes 1010.
        price = PriceHandler.priceMultiplier(price, 1.01f);
        gameHandler.PopUpManager(gameHandler.upgradeHouse, false);
        gameHandler.henHousing.SetActive(true);
    }
}
