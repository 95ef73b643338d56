/*
 * Drives one research row in the laboratory panel. The row's GameObject name is its index into
 * LaboratoryPanel.lab, and its bought level is a PlayerPrefs int keyed by upgradeTitle, so the
 * price of the next level is price[level]. A timer polls IsUpgradeAvailable every 0.1 s to refresh
 * the price and button state. Holding the button buys repeatedly through Update while cash covers
 * the price and the tier is unlocked. Each purchase charges cash, raises the level and the global
 * ResearchUpgraded count, adds mulipulFactor to a PlayerPrefs float and refreshes dependent
 * systems.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LabUpgrades : MonoBehaviour
{

    public Image image;
    public Image bar;
    public Text title;
    public Text titleDetail;
    public Text upgradeNumber;
    public Text barValue;
    public Text price;

    public Text tireUnlockText;

    bool buttonState;

    public  Button UpgradeButton;
    GameHandler gamehandler;
    TransportManager transportManager;

    LaboratoryPanel labPannel;

    AudioSource audio;

    string[] priceArray;
    

    int indexOfLabResearch;
    float timeLimit;

    /// <summary>
    /// False until IsTierUnlocked runs, so a held button buys nothing before LaboratoryPanel has
    /// checked the tiers.
    /// </summary>
    bool IsTierUnlock;
    // Use this for initialization
    void Start()
    {
        buttonState = false;
        timeLimit = 0.1f;
        // Relies on OnEnable having run first, since CreateEventTrigger needs UpgradeButton and
        // the line after next needs labPannel.
        CreateEventTrigger();
        InvokeRepeating("IsUpgradeAvailable", 0f, 0.1f);
        audio = labPannel.GetComponent<AudioSource>();
        
    }

    public void MouseUp(PointerEventData data)
    {
        buttonState = false;

    }

    public void MouseDown(PointerEventData data)
    {
        buttonState = true;

    }

    void Update()
    {

        if (buttonState && IsTierUnlock)
        {
            // timeLimit is reset to 0.1 whenever the button is up, so the first frame of a press
            // buys at once. While the button is held, further buys come every 0.1 s, roughly every
            // six or seven frames at 60 fps.
            timeLimit += Time.deltaTime;
            // priceArray[level] is in range only while level is below priceArray.Length.
            // IsUpgradeAvailable clears buttonState as soon as the last level is bought, so this
            // branch does not run after that.
            if (timeLimit >= 0.1f && PriceHandler.IsPriceGreater(gamehandler.currCash, priceArray[PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0)]))
            {
                UpgradeButtonPressed();
                timeLimit = 0;
            }
        }
        else
        {
            timeLimit = 0.1f;
        }
    }


    void OnEnable()
    {
        GetRefferences_();
        InitValues();
    }

    void InitValues()
    {
        priceArray = labPannel.lab[indexOfLabResearch].price;
        title.text = labPannel.lab[indexOfLabResearch].upgradeTitle;
        titleDetail.text = labPannel.lab[indexOfLabResearch].upgradeDetail;
        image.sprite = labPannel.lab[indexOfLabResearch].image;
        upgradeNumber.text = "x" + PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0).ToString();
        // The bar shows bought levels as a share of all levels: level 3 of 10 prices fills 0.3.
        bar.fillAmount =1f / priceArray.Length * PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0);
        // The bonus text is level times mulipulFactor, so 3 × 5 gives "+15%".
        barValue.text = "+"+(PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0) * labPannel.lab[indexOfLabResearch].mulipulFactor).ToString()+ "%";
    }

    void GetRefferences_()
    {
        // The GameObject name must be an integer index into labPannel.lab.
        indexOfLabResearch = int.Parse(this.gameObject.name);
        if (gamehandler == null)
            gamehandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        if (labPannel == null)
            labPannel = this.transform.GetComponentInParent<LaboratoryPanel>();
        if (transportManager == null)
            transportManager = GameObject.Find("Transport Manager").GetComponent<TransportManager>();
        if (UpgradeButton == null)
            UpgradeButton = this.gameObject.GetComponentInChildren<Button>();
        if (price == null)
            price = UpgradeButton.gameObject.transform.GetChild(1).GetComponent<Text>();
    }
    ////////////////// for upgrade tier ///////////////
    public void IsTierUnlocked( )
    {
        // The threshold is the name of tireUnlockText's GameObject. With a threshold of 5 and 3
        // research purchases, the row stays locked at half alpha. The row needs a CanvasGroup.
        if (int.Parse(tireUnlockText.gameObject.name) - PlayerPrefs.GetInt("ResearchUpgraded", 0) > 0)
        {
            this.gameObject.GetComponent<CanvasGroup>().alpha = 0.5f;
            UpgradeButton.enabled = false;
            IsTierUnlock = false;
        }
        else
        {
            this.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
            UpgradeButton.enabled = true;
            IsTierUnlock = true;
        }
    }
    void IsUpgradeAvailable()
    {
        // Once the level reaches priceArray.Length, the button is hidden and the hold state is
        // cleared.
        if (PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0) < priceArray.Length)
        {
            price.text = PriceHandler.PriceConverter(priceArray[PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0)]);
            UpgradeButton.interactable = PriceHandler.IsPriceGreater(gamehandler.currCash, priceArray[PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0)]);
            // Raycasts follow interactability, so the EventTrigger on the button gets no pointer
            // down while the price is out of reach.
            UpgradeButton.gameObject.GetComponent<Image>().raycastTarget = UpgradeButton.interactable;
        }
        else
        {
            UpgradeButton.gameObject.SetActive(false);
            buttonState = false;
        }
    }


    void UpgradeButtonPressed()
    {
        audio.PlayOneShot(gamehandler.labUpgrade);
        PlayerPrefs.SetInt("ResearchUpgraded", PlayerPrefs.GetInt("ResearchUpgraded", 0) + 1);
        // Shows level + 1 because the stored level is raised later, inside Subtract_UpV_to_Cash.
        upgradeNumber.text = "x" + (PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0) + 1).ToString();
        labPannel.UpgradeTierValue();
            // Must run before the lines below, which read the raised level; IsUpgradeAvailable
            // then shows the next price or hides the button.
            Subtract_UpV_to_Cash();
            IsUpgradeAvailable();
            bar.fillAmount = 1f / priceArray.Length * PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0);


        barValue.text = "+" + (PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0) * labPannel.lab[indexOfLabResearch].mulipulFactor).ToString()+ "%";
            // Each purchase adds mulipulFactor to the float stored under playPref, which
            // UpgradeDependencies reads.
            PlayerPrefs.SetFloat(labPannel.lab[indexOfLabResearch].playPref, PlayerPrefs.GetFloat(labPannel.lab[indexOfLabResearch].playPref, 0)+ labPannel.lab[indexOfLabResearch].mulipulFactor);

            UpgradeDependencies();
    }

    void UpgradeDependencies()
    {
        switch (labPannel.lab[indexOfLabResearch].playPref)
        {
            case "HabsCapacity":
                gamehandler.GetHouseCapacity();
                break;
            case "VehicleCapacity":
                transportManager.GetVehicleCapacity();
            Debug.Log("VehicleCapacity");
                break;

            case "DoubleEggValue":
                // The egg multiplier is 2 raised to the accumulated value, so a value of 3 stores
                // 8.
                PlayerPrefs.SetFloat("DoubleEggValue_", Mathf.Pow(2, PlayerPrefs.GetFloat(labPannel.lab[indexOfLabResearch].playPref, 0)));
                break;

            case "TripleEggValue":
                // Likewise 3 raised to the value, so a value of 2 stores 9.
                PlayerPrefs.SetFloat("TripleEggValue_", Mathf.Pow(3, PlayerPrefs.GetFloat(labPannel.lab[indexOfLabResearch].playPref, 0)));
                break;

        }
        gamehandler.CheckForTransportUpgrade();
        gamehandler.CheckForLabUpgrade();
    }

    void Subtract_UpV_to_Cash()
    {
        // Reads the price at the current level before the level is raised two lines below.
        string subValue = priceArray[PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0)];
        
        gamehandler.currCash = PriceHandler.SubtractNumbers(gamehandler.currCash, subValue);
        PlayerPrefs.SetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, PlayerPrefs.GetInt(labPannel.lab[indexOfLabResearch].upgradeTitle, 0) + 1);
    }

    // when a button is pressed only
    void CreateEventTrigger()
    {

        // Each call adds a new EventTrigger, so this runs once, from Start.
        EventTrigger trigger = UpgradeButton.gameObject.AddComponent<EventTrigger>();

        EventTrigger.Entry downEntry = new EventTrigger.Entry();
        downEntry.eventID = EventTriggerType.PointerDown;
        downEntry.callback.AddListener((data) => { MouseDown((PointerEventData)data); });

        EventTrigger.Entry Upentry = new EventTrigger.Entry();
        Upentry.eventID = EventTriggerType.PointerUp;
        Upentry.callback.AddListener((data) => { MouseUp((PointerEventData)data); });


        trigger.triggers.Add(downEntry);
        trigger.triggers.Add(Upentry);


      
    }
}
