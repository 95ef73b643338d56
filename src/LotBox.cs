/*
 * One lot entry in the hen housing list; its GameObject name is the lot number used in "HouseSlot"
 * keys and in gameHandler arrays. On enable it reads the lot's stored house level and, if a house
 * is built, shows its image, name, capacity bar and upgrade control. Both buttons make this lot
 * gameHandler.currActiveLot, close hen housing and open the house upgrade popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class LotBox : MonoBehaviour
{
    public bool isHouseBuild;

    public GameObject houseName;
    public GameObject bar;
    public GameObject occupancy;

    public GameObject upgrade;
    public GameObject buildHouse;
    public GameObject houseImage;

    private string Capacity;

    public string hensinAction;
    private GameObject house;
    private GameHandler gameHandler;

    public int houseLevel;
    // Use this for initialization
    void OnEnable()
    {
        if(gameHandler==null)
        gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();

        // A stored level of 0 means no house, so the build button stays as set in the scene.
        if (PlayerPrefs.GetInt("HouseSlot"+this.gameObject.name, 0) != 0)
        {
            BuildHenHouse();
        }

        // Level 0 gives -1 here. "HouseSlot" plus the parsed name matches the raw-name key only
        // when the name is a plain integer such as "2".
        houseLevel = PlayerPrefs.GetInt("HouseSlot" + int.Parse(this.gameObject.name), 0) - 1;
    }

    private void Start()
    {
        ChangeTextColor();
    }

    void ChangeTextColor()
    {
        houseName.GetComponent<Text>().color = Color.black;
        occupancy.GetComponent<Text>().color = Color.black;
    }

    public void BuildHenHouse()
    {
        // Stored levels are 1-based, so level 2 reads entry 1 of houseImages, houseName and
        // houseCapacity.
        houseImage.GetComponent<Image>().sprite = gameHandler.houseImages[PlayerPrefs.GetInt("HouseSlot" + this.gameObject.name, 0) - 1];
        houseName.GetComponent<Text>().text = gameHandler.houseName[PlayerPrefs.GetInt("HouseSlot" + this.gameObject.name, 0) - 1];

        bar.SetActive(true);
        houseName.SetActive(true);
        occupancy.SetActive(true);
        houseImage.SetActive(true);
        upgrade.SetActive(true);
        buildHouse.SetActive(false);

       
        Capacity = gameHandler.houseCapacity[PlayerPrefs.GetInt("HouseSlot" + int.Parse(this.gameObject.name), 0) - 1];

       
        
        // The bar image is the first child of bar, filled from this lot's hens against its
        // capacity.
        bar.transform.GetChild(0).GetComponent<Image>().fillAmount = PriceHandler.GetFillAmmount(Capacity, gameHandler.numberOfHens[int.Parse(this.gameObject.name)]);
    }

    public void BuildHouse()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.currActiveLot = int.Parse(this.gameObject.name);
        gameHandler.PopUpManager(gameHandler.henHousing, false);
        gameHandler.upgradeHouse.SetActive(true);
    }

    /// <summary>
    /// Same steps as BuildHouse.
    /// </summary>
    public void UpgradePlanel()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.currActiveLot = int.Parse(this.gameObject.name);
        gameHandler.PopUpManager(gameHandler.henHousing, false);
        gameHandler.upgradeHouse.SetActive(true);
    }




}
