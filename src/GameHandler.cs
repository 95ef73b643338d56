/*
 * Runs the farm's economy, its saved state and its popups. Awake loads saved levels and hen counts
 * from PlayerPrefs and spawns the hatchery, lab and house prefabs. Start then sets repeating
 * timers that recompute earningPerSec, add it to currCash, save hen counts, add chickens and stamp
 * the leaving time. Amounts are kept as number strings and combined through PriceHandler. On
 * regaining focus, and once a second after start, the minutes since the stamp are capped by silo
 * size and turned into away cash and chickens for the welcome back popup. Popup calls share the
 * static gameState, so an open request made while another popup is up only hides the new one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using DateTime = System.DateTime;


public class GameHandler : MonoBehaviour {

   /// <summary>
   /// House prefabs by level. CreateHouse treats a level equal to henHouse.Length as past the top
   /// and changes nothing.
   /// </summary>
   public GameObject[] henHouse;
   public GameObject[] buses;
   public GameObject[] lotBox;
   public GameObject[] busholder;
   /// <summary>
   /// Spawned house per lot, indexed like lotBox and numberOfHens. A null entry marks an empty lot,
   /// which the hen-adding loops skip.
   /// </summary>
   public GameObject[] house;
   public GameObject vehicleHolder;
   public Vector3[] posit;
   public HousePlacements[] housePosit;
   public Sprite[] houseImages;
   public string[] houseName;
   public string[] houseCapacityBasic;
   /// <summary>
   /// Filled by GetHouseCapacity from houseCapacityBasic and indexed by house level, so it needs at
   /// least as many entries.
   /// </summary>
   public string[] houseCapacity;
    public char[] unitsNames;
   public GameObject[] waypointManager;
   /// <summary>
   /// Hen count per lot as a number string, loaded from and saved to the "HensInHouse" + index
   /// keys.
   /// </summary>
   public string[] numberOfHens;
    private string totalEggs;

   /// <summary>
   /// Egg value per hatchery level, indexed by the saved Egg Level.
   /// </summary>
   public string[] eggvalue;
   int totalHouseSlots;
   public GameObject laboratory;
   public GameObject shippingDepot;
   public GameObject upgradeVehicle;
   public GameObject henHousing;
   public GameObject upgradeHouse;
   public GameObject grainSilo;
   public PopUpHandler popUpHandler;
   public int currActiveLot;
   public bool deleteAll;
   public string currCash;
   public GameObject _collider;
   public bool Checker;
   public string totalHens;
   string capacity;
   public string earningPerSec;
   public TransportManager transportManager;
   public int slotsLength;
    public string layingRate_PreMint;
   public enum gameStates
   {
       normelState,
       isPopupEnable
   }

    /// <summary>
    /// Static and reset to 0 in Awake. RunningChickenBonus reads it every frame.
    /// </summary>
    public static float numberOfActiveHens;
    public float runningChickenBonus_;
   

    public float fillAmountValue;
    public float reFillValue;
    public string farmValue;
    public GameObject RunningChickenBonusPopup;
    public string totalHensCapacity_;
    public DateTime rewardTime;
    public System.TimeSpan passedTime;
    public string awayTimeCash;
    public string awaytimeChickens;
    public string totalAwayTimeChickens;
    public GameObject alert;
    public GameObject[] alertHolder;
    public int alertNumber;
    public float FillPoint;
    public  bool popUpState;
    /// <summary>
    /// Chickens each lot will receive for away time. TotalAwayTimeChickens fills it and
    /// AddAwayTimeChickens applies it, so they must run in that order.
    /// </summary>
    public string[] awayTimeChickenHolder;
    public GameObject welcomeBackPopUp;
    public int totalAwayTime;
    public GameObject[] hatcheryLevel;
    public GameObject[] labLevels;
    public Transform hatcheryPos;
    public Transform labPos;
    public GameObject hatcheryHolder;
    public GameObject labHolder;
    public float tempString;
    public GameObject cashBoxPopUp;
    private enum NotificationEnums
    {
        CashBox,
        NewsPaper,
        HenHouse,
        TransportDepot,
        MakingChicken,
        lab
    }
    public GameObject labAlert;
    public GameObject _camera;
    public LaboratoryPanel labUpgrades;
    public int goldEggs;
    /// <summary>
    /// Static, so every popup caller shares it. It is isPopupEnable while a popup opened through
    /// PopUpManager or HidePopUp is up.
    /// </summary>
    public static gameStates gameState;
    /// <summary>
    /// Set true in Awake so LabAlert fires at most once per load.
    /// </summary>
    bool check;
   

    public float[]  transportUpgrades;
    public float[] labUpgradLevel;
    /// <summary>
    /// Last seen Fleet and ResearchUpgraded values. Each check method acts only when the saved
    /// value differs from these.
    /// </summary>
    float lastFleetValue;
    int lasttireVale;
    public int giftBoxNum;

    //audio
    public AudioSource audio_;
    public AudioClip popUpOn;
    public AudioClip popUpOff;
    public AudioClip createHouse;
    public AudioClip labUpgrade;
    public AudioClip cashBoxReward;
    public AudioClip chickens;
    public AudioClip click;
    public AudioClip emptyHatchery;
    public AudioClip morningChicken;
    public AudioClip GBSound;
    void OnApplicationFocus(bool hasFocus)
    {
        Debug.Log("Focus " + hasFocus);
        if (hasFocus)
        {
            // The away cash is worked out from earningPerSec, which a focus at launch would find
            // unset.
            EarningPerSec();
            InitValuesAtGameStart();
            Debug.Log("OnApplicationFocus ");
            timeTest.text = "Away " + totalAwayTime;


        }
        else
        {
            // Uses the same key as AwayTime and ApplicationQuit_, trailing space included. Any key
            // mismatch would make away time always zero.
            PlayerPrefs.SetString("LeavingTime ", DateTime.Now.ToString("O"));
        }
    }
    private void OnEnable()
    {


        // Reset here because a static field keeps its value across scene reloads and could leave
        // popups blocked.
        gameState = gameStates.normelState;
        audio_ = gameObject.GetComponent<AudioSource>();
    }
    public Text timeTest;
    private string lastTime;

    private void Awake()
   {


       
       // Capacities must be scaled before anything indexes houseCapacity.
       GetHouseCapacity();
       numberOfActiveHens = 0;
       check = true;
       if (deleteAll)
       {
            // Wipes all saved progress before any value below is loaded.
            PlayerPrefs.DeleteAll();

       }
       // A saved Egg Level equal to hatcheryLevel.Length is one past the last index, so the prefab
       // at index 5 is used for it instead.
       if (PlayerPrefs.GetInt("Egg Level", 0) != hatcheryLevel.Length) 
       {
           InitMainBuilding(out hatcheryHolder, hatcheryLevel[PlayerPrefs.GetInt("Egg Level", 0)], hatcheryPos.transform);
       }
       else
       {
                InitMainBuilding(out hatcheryHolder, hatcheryLevel[5], hatcheryPos.transform);
       }
       InitMainBuilding(out labHolder, labLevels[PlayerPrefs.GetInt("LabLevel", 0)], labPos.transform);

       // Four lots; TotalCapacityHens, RestValues and InitHouse all count to this.
       totalHouseSlots = 4;
       currActiveLot = 0;
       // Order matters: counts are loaded, summed into totalHens, houses spawned, then the laying
       // rate computed.
       InitNumberOfHens();
        AddHens();
        InitHouse();
        EggLayingRate();
      
    }

    public void GetHouseCapacity()
    {
        for (int i = 0; i < houseCapacityBasic.Length; i++)
        {
            // Scales each base capacity by the HabsCapacity percent. For example, a base of 250
            // with HabsCapacity 20 becomes 250 × 1.2 = 300.
            houseCapacity[i] = PriceHandler.priceMultiplier(houseCapacityBasic[i], (1 + PlayerPrefs.GetFloat("HabsCapacity",0) / 100));
        }
    }


   private void Start()
    {

     
        alertNumber = 0;
        currCash = PlayerPrefs.GetString("CurrentEarning", "0");
        // A save with no entry starts with 10 golden eggs.
        goldEggs = PlayerPrefs.GetInt("GoldenEggs", 10);


        // EarningPerSec and CurrentEarning both tick each second, so cash grows by the latest
        // per-second rate.
        InvokeRepeating("EarningPerSec", 0.0f, 1f);
        InvokeRepeating("CurrentEarning", 0.0f, 1f);
        // Hen counts are saved every 2 s, so at most about 2 s of changes are lost on exit.
        InvokeRepeating("UpdateNumberOfHens", 2.0f, 2f);
        InvokeRepeating("AddAdditionalChicken", 30f, 30f);
        // Stamps the leaving time every 2 s, so away time is measured from the latest stamp even
        // if focus is never lost.
        InvokeRepeating("ApplicationQuit_", 3.0f, 2f);
        Debug.Log("Start");
        // If a focus event already ran this, AwayTime re-stamped the time. This call then finds
        // under one minute, truncated to 0, and AwayTimeReward grants nothing twice.
        Invoke("InitValuesAtGameStart", 1f);

    }



    void Update()
    {
      
        if (Checker)
        {
            Checker = false;
        }
        // Runs every frame, so the bonus multiplier read by EarningPerSec follows
        // numberOfActiveHens closely.
        RunningChickenBonus();
       
        LabAlert();
    }
    void InitValuesAtGameStart()
    {
        // Must run first: it sets totalAwayTime, which AwayTimeReward consumes.
        AwayTime();

        AwayTimeReward();
        
        

    }

    void InitNumberOfHens()
    {
        for (int i = 0; i < numberOfHens.Length; i++)
        {
            numberOfHens[i] = PlayerPrefs.GetString("HensInHouse" + i, "0");
        }
    }
    public void CreateHouse(int houseLevel, int lotNumber)
    {
     

        audio_.PlayOneShot(createHouse);
        // A houseLevel equal to the prefab count means no higher house exists, so the lot keeps
        // its current house.
        if (henHouse.Length != houseLevel)
        {
            Destroy(house[lotNumber]);
            AddHouseOnPlaceMent(houseLevel, lotNumber);
            // Stored as level + 1 so that 0 can mean an empty lot. InitHouse and ReturnCapacity
            // subtract the 1 back.
            PlayerPrefs.SetInt("HouseSlot" + lotNumber.ToString(), houseLevel + 1);

            AdjustWaypoint(lotNumber);
        }

    }


    void AddHouseOnPlaceMent(int houseLevel, int lotNumber)
    {
        house[lotNumber] = Instantiate(henHouse[houseLevel]);
        // The house is parented to the lot's placement, then its local position and rotation are
        // set to match that placement.
        house[lotNumber].transform.parent = housePosit[lotNumber].transform;
        house[lotNumber].transform.localPosition = new Vector3(0, 0, 0);
        house[lotNumber].transform.localRotation = housePosit[lotNumber].transform.localRotation;

    }

    public void AdjustWaypoint(int lotNo)
    {
        waypointManager[lotNo].SetActive(true);
        // Needs at least six children under the lot's waypoint manager. Children 4 and 5 move to
        // fixed x values at the house's z, so walkers reach its door row.
        waypointManager[lotNo].transform.GetChild(4).position = new Vector3(3.400002f, -0.5f, house[lotNo].transform.position.z); //right waypoint
        waypointManager[lotNo].transform.GetChild(5).position = new Vector3(-2.599998f, -0.5f, house[lotNo].transform.position.z);//left waypoint
    }
   
    public void InitHouse()
    {
        // On a fresh save, lot 0 is given a level-0 house so the farm never starts empty.
        if (PlayerPrefs.GetInt("HouseSlot0", 0) == 0)
        {
            PlayerPrefs.SetInt("HouseSlot0", 1);
        }
        for (int i = 0; i < totalHouseSlots; i++)
        {
            int houseSlot = PlayerPrefs.GetInt("HouseSlot" + i.ToString(), 0);
            if (houseSlot > 0)
            {
                AddHouseOnPlaceMent(houseSlot - 1, i);
                AdjustWaypoint(i);
            }


        }
    }

    void ActiveWayPoints(int index)
    {
        waypointManager[index].SetActive(true);

    }



    public void AddHens()
    {

        // Restarts from "0" so repeated calls recompute the total rather than accumulate.
        totalHens = "0";
        for (int i = 0; i < numberOfHens.Length; i++)
        {
            totalHens = PriceHandler.AddNumbers(totalHens, numberOfHens[i]);
        }
    }

    void InitHenInHouse()
    {

        for (int i = 0; i < numberOfHens.Length; i++)
        {
            numberOfHens[i] = PlayerPrefs.GetString("HensINHouse" + i.ToString(), "0");
        }
    }

    public string TotalCapacityHens() // usefull
    {
        var totalCapacity = "0";
        for (int i = 0; i < totalHouseSlots; i++)
        {
            // Sums the hen counts of lots whose LotBox reports a houseLevel above -1. lotBox needs
            // at least totalHouseSlots entries.
            if (lotBox[i].GetComponent<LotBox>().houseLevel > -1)
            {
                totalCapacity = PriceHandler.AddNumbers(totalCapacity, numberOfHens[i]);
            }
        }
        totalHensCapacity_ = totalCapacity;
        return totalCapacity;
    }
    public string EggLayingRate()  // usefull
    {
        // Hens times (2 + EggLayingRate percent / 100). For example, 100 hens with EggLayingRate
        // 50 gives 100 × 2.5 = 250.
        layingRate_PreMint = PriceHandler.priceMultiplier(TotalCapacityHens(), 
            (2+(PlayerPrefs.GetFloat("EggLayingRate", 0) / 100)));
        return layingRate_PreMint;
    }
    public void EarningPerSec()  // usefull
    {
        // Egg value for the hatchery level, raised by the EggValue percent.
        var val=  PriceHandler.priceMultiplier(eggvalue[PlayerPrefs.GetInt("Egg Level", 0)], 1+(PlayerPrefs.GetFloat("EggValue", 0) / 100));
        earningPerSec = PriceHandler.StrMultiplier(EggLayingRate(), val);
        // The rate times the value is divided by 60, turning a per-minute amount into a per-second
        // one. For example, 250 × 2 / 60 ≈ 8.33 per second before bonuses.
        earningPerSec = PriceHandler.priceDivider(earningPerSec,"60");
        earningPerSec = PriceHandler.priceMultiplier(earningPerSec,(1 + runningChickenBonus_));
        // The boost and double/triple multipliers default to 1, so they have no effect until set.
        earningPerSec = PriceHandler.priceMultiplier(earningPerSec, PlayerPrefs.GetInt("BoostCashBonus", 1));
        earningPerSec = PriceHandler.priceMultiplier(earningPerSec, PlayerPrefs.GetFloat("DoubleEggValue_", 1));
        earningPerSec = PriceHandler.priceMultiplier(earningPerSec, PlayerPrefs.GetFloat("TripleEggValue_", 1));
    }
    public void EggValueBonus()
    {
    }
    public void CurrentEarning()
    {
        // Called once a second; the running total is saved immediately, so restarts resume from
        // it.
        currCash = PriceHandler.AddNumbers(earningPerSec, currCash);
        PlayerPrefs.SetString("CurrentEarning", currCash);
    }
    public string ReturnCapacity(int itemNumber, string type)
    {
        switch (type)
        {
            case "house":
                // Only valid for a lot with a saved house, since a stored 0 gives level -1.
                // Callers check house[i] first.
                int level = PlayerPrefs.GetInt("HouseSlot" + itemNumber, 0) - 1;

                capacity = houseCapacity[level];
                break;
            default:
                break;
        }
        // Any other type returns the capacity cached by the last "house" call.
        return capacity;




    }

    void UpdateNumberOfHens()
    {
        for (int i = 0; i < numberOfHens.Length; i++)
        {
            PlayerPrefs.SetString("HensInHouse" + i, numberOfHens[i]);



        }
    }

    public void ReFillManager()
    {
        // Each call drains 1 / (reFillValue + HatcheryCapacity). For example, reFillValue 10 with
        // no upgrade takes 0.1 per call, so a full 1 empties in 10 calls.
        fillAmountValue -= 1.0f / (reFillValue + PlayerPrefs.GetFloat("HatcheryCapacity", 0));
    }
   
    void RunningChickenBonus()
    {

        if (numberOfActiveHens > 5)
        {
            // More than 5 active hens earns their count times the EggValueBonus percent. For
            // example, 10 hens at 5 gives 0.5, shown as "1.50x".
            runningChickenBonus_ = numberOfActiveHens * (PlayerPrefs.GetFloat("EggValueBonus", 0)/100);
            RunningChickenBonusPopup.gameObject.SetActive(true);
            RunningChickenBonusPopup.GetComponent<RunningChickenPopup>().runningChickenBonus.text = (runningChickenBonus_+1).ToString("F") + "x";
         
        }
        else
        {
            runningChickenBonus_ = 0;
            if (RunningChickenBonusPopup.activeSelf)
            {
                // The popup is not deactivated here. Its animator is told to play its stop state.
                RunningChickenBonusPopup.GetComponent<Animator>().SetBool("Stop", true);
            }
            
        }
    }
    void AddAdditionalChicken()
    {
        // The sound plays every 30 s, even while the welcome back popup blocks the adding.
        audio_.PlayOneShot(morningChicken);
        if (!welcomeBackPopUp.activeSelf)
        {
            // Indexes house and numberOfHens by lotBox's length, so all three must be at least
            // that long.
            for (int i = 0; i < lotBox.Length; i++)
            {
                if (house[i] != null)
                {
                    if (PriceHandler.IsPriceGreater(ReturnCapacity(i, "house"), numberOfHens[i]))
                    {
                        numberOfHens[i] =
                            PriceHandler.AddNumbers(numberOfHens[i],
                                (PlayerPrefs.GetFloat("AdditionalChickens",0) / 2).ToString());
                    }
                }
            }
           
           
        }
        AddHens();
    }

    public void AddAwayTimeChickens()
    {
        for (int i = 0; i < lotBox.Length; i++)
        {
            if (house[i] != null)
            {
                if (PriceHandler.IsPriceGreater(ReturnCapacity(i, "house"), numberOfHens[i]))
                {
                    // Applies the per-house amounts that TotalAwayTimeChickens computed. Full
                    // houses and empty lots get nothing.
                    numberOfHens[i] = PriceHandler.AddNumbers(numberOfHens[i], awayTimeChickenHolder[i]);
                }
            }
        }

        AddHens();
    }
    /// <summary>
    /// Gives each house the smaller of its free room and awaytimeChickens. The holders and the
    /// total are cleared first, so each reward holds just its own chickens.
    /// </summary>
    public void TotalAwayTimeChickens()
    {
        var val1 = "0";
        totalAwayTimeChickens = "0";
        for (int i = 0; i < lotBox.Length; i++)
        {
            awayTimeChickenHolder[i] = "0";
            if (house[i] != null)
            {
                if (PriceHandler.IsPriceGreater(ReturnCapacity(i, "house"), numberOfHens[i]))
                {
                    // Free room is capacity minus hens. For example, capacity 300 with 250 hens
                    // gives 50: awaytimeChickens of 80 grants 50, while 30 grants 30.
                    val1 = PriceHandler.SubtractNumbers(ReturnCapacity(i, "house"), numberOfHens[i]);
                    if (PriceHandler.IsPriceGreater(val1, awaytimeChickens))
                    {
                        awayTimeChickenHolder[i] = PriceHandler.AddNumbers(awayTimeChickenHolder[i], awaytimeChickens);

                    }
                    else
                    {
                        awayTimeChickenHolder[i] = PriceHandler.AddNumbers(awayTimeChickenHolder[i], (val1));
                    }

                  
                    totalAwayTimeChickens = PriceHandler.AddNumbers(totalAwayTimeChickens, awayTimeChickenHolder[i]);
                    Debug.Log("awayTimeChickenHolder " + i + " " + awayTimeChickenHolder[i]);

                }
            }
        }

    }
   

    public string FarmValue()
    {
        var totalValue = "";
        // Grows with hatchery level. For example, Egg Level 2 gives 250 × 3 = 750.
        var labBonus = (250 * (1 + (PlayerPrefs.GetInt("Egg Level", 0)))).ToString();

        // For example, 100 soul eggs with SoulFood 0 give 100 × 0.1 = 10, so the value below is
        // scaled by 11.
        var soulbonus = (PlayerPrefs.GetFloat("SoulEggs", 0) * ((0.1f + PlayerPrefs.GetFloat("SoulFood", 0) / 100 * 0.01)));

        totalValue = PriceHandler.StrMultiplier(totalHens, eggvalue[PlayerPrefs.GetInt("Egg Level", 0)]);
        totalValue = PriceHandler.StrMultiplier(totalValue, EggLayingRate());
        totalValue = PriceHandler.StrMultiplier(totalValue, labBonus);
        totalValue = PriceHandler.priceMultiplier(totalValue, (float)(1 + soulbonus));
        float bonusMultiplier = (PlayerPrefs.GetFloat("EmptyHab",1) * PlayerPrefs.GetFloat("AccountingTricksbonus",1));
        // The product of the two bonuses is added to the value, not multiplied into it. With both
        // at their default of 1, this adds 1.
        totalValue = PriceHandler.AddNumbers(totalValue,(bonusMultiplier).ToString());
        farmValue = totalValue;
        return totalValue;
    }
   public string GiftBoxCash()
    {
        // The int overload of Random.Range excludes its max, so this yields 0 or 1 with equal
        // chance.
        giftBoxNum = Random.Range(0, 2);
        Debug.Log("Gift " + giftBoxNum);
        if (giftBoxNum == 0)
        {
            // Outcome 0 pays 0.025% of farm value; outcome 1 pays 0.1%.
            return PriceHandler.priceMultiplier(FarmValue(), 0.00025f);
        }
        else
        {
            return PriceHandler.priceMultiplier(FarmValue(), 0.001f);
        }
        
    }

    void AwayTime()
    {
        Debug.Log(string.Empty);
        // With no stamp saved, the default is the current time, so the first launch measures zero
        // away time.
        lastTime = PlayerPrefs.GetString("LeavingTime ", DateTime.Now.ToString("O"));
        rewardTime = DateTime.ParseExact(lastTime, "O", CultureInfo.InvariantCulture);
        passedTime = rewardTime - DateTime.Now;
        // passedTime is negative because the stamp lies in the past. For example, a stamp 90.5
        // minutes ago gives TotalMinutes -90.5, flipped and truncated to 90.
        totalAwayTime = (int)(passedTime.TotalMinutes * -1);
        
        timeTest.text = (passedTime.Seconds * -1).ToString();

        // Re-stamping makes a second call soon after measure close to zero.
        PlayerPrefs.SetString("LeavingTime ", DateTime.Now.ToString("O"));
    }

    public void AwayTimeReward()
    {
        Debug.Log("AwayTimeReward");
        Debug.Log("totalAwayTime " + totalAwayTime);
        if (totalAwayTime > 0)
        {
            // The silo caps reward minutes at (SiloLevel + 1) × SiloCapacity. For example, with
            // the defaults 0 and 60, a 200-minute absence counts as 60.
            if (totalAwayTime > ((PlayerPrefs.GetInt("SiloLevel", 0) + 1) * (PlayerPrefs.GetInt("SiloCapacity", 60))))
            {
                totalAwayTime = ((PlayerPrefs.GetInt("SiloLevel", 0) + 1) * (PlayerPrefs.GetInt("SiloCapacity", 60)));
            }

            awaytimeChickens = PriceHandler.StrMultiplier(PlayerPrefs.GetFloat("AdditionalChickens", 0).ToString(), totalAwayTime.ToString());

            // Only computed here. The cash is not added to currCash by this method.
            awayTimeCash = PriceHandler.StrMultiplier(totalAwayTime.ToString(), earningPerSec);
            // Holders are refreshed only when chickens are earned, so with no AdditionalChickens
            // they keep their previous values.
            if (PlayerPrefs.GetFloat("AdditionalChickens", 0)> 0)
            {
                TotalAwayTimeChickens();
            }

            welcomeBackPopUp.SetActive(true);
            // Zeroed so a repeat call grants nothing until AwayTime measures again.
            totalAwayTime = 0;
           
        }
    }
    public void WARPBonus(int _passedTime)
    {
        totalAwayTime = 0;
        lastTime = PlayerPrefs.GetString("LeavingTime ", DateTime.Now.ToString("O"));
        rewardTime = DateTime.ParseExact(lastTime, "O", CultureInfo.InvariantCulture);

        passedTime = rewardTime - DateTime.Now;
        // The given minutes are added to the time since the last stamp. Unlike AwayTimeReward, no
        // silo cap is applied.
        totalAwayTime = (Mathf.Abs(passedTime.Minutes) +_passedTime);


        Debug.Log("totalAwayTime " + totalAwayTime);
        awaytimeChickens = PriceHandler.StrMultiplier(PlayerPrefs.GetFloat("AdditionalChickens", 0).ToString(), totalAwayTime.ToString());

        awayTimeCash = PriceHandler.StrMultiplier(totalAwayTime.ToString(), earningPerSec);
        // Cash is credited at once here, while AwayTimeReward only computes it.
        currCash = PriceHandler.AddNumbers(currCash, awayTimeCash);
        // Holders must be computed before they are applied.
        TotalAwayTimeChickens();
        AddAwayTimeChickens();
    }
    void InitHatchery()
    {
        // Does the same as InitMainBuilding for the hatchery, reading Egg Level without the
        // top-level check Awake makes.
        hatcheryHolder = Instantiate(hatcheryLevel[PlayerPrefs.GetInt("Egg Level", 0)]);
      
        hatcheryHolder.transform.rotation = hatcheryPos.transform.rotation;
        hatcheryHolder.transform.parent = hatcheryPos.transform;
        hatcheryHolder.transform.localPosition = new Vector3(0, 0, 0);


    }

    void InitBuildings()
    {
    }
   public void InitMainBuilding(out GameObject buildingHolder, GameObject building, Transform pos)
    {
          if (PlayerPrefs.GetInt("LabLevel",0) != 0)
          {
            
          }
     
        buildingHolder = Instantiate(building);
        // Rotation is copied before parenting, then the local position is zeroed so the building
        // sits on its placement point.
        buildingHolder.transform.rotation = pos.rotation;
    
        buildingHolder.transform.parent = pos.transform;
        buildingHolder.transform.localPosition = new Vector3(0, 0, 0);

    }
    public void UpgradeMainBuilding(ref GameObject buildingHolder, GameObject building, Transform pos, string plyerpref)
    {
        // Reads the saved level before any change, then destroys the old building, spawns the
        // given prefab and saves the level + 1.
        int val = PlayerPrefs.GetInt(plyerpref, 0) + 1;
        Destroy(buildingHolder);

        buildingHolder = Instantiate(building);
        buildingHolder.transform.parent = pos.transform;
        buildingHolder.transform.localPosition = new Vector3(0, 0, 0);
        PlayerPrefs.SetInt(plyerpref, val);

    }
    void ApplicationQuit_()
    {
        // Same stamp as on focus loss, run every 2 s by Start.
        PlayerPrefs.SetString("LeavingTime ", DateTime.Now.ToString("O"));
    }

    void IsHenHouseFull()
    {
        for (int i = 0; i < numberOfHens.Length; i++)
        {
            if (PlayerPrefs.GetInt("HouseSlot" + i, 0) > 0)
            {
                var val = PriceHandler.GetFillAmmount(houseCapacity[PlayerPrefs.GetInt("HouseSlot" + i, 0) - 1], numberOfHens[i]);

                if (val >= 1)
                {
                }
            }


        }
    }
    #region GameActions

    #region GameStart
   

    #endregion

  
    void LabAlert()
    {
        // Fires only when totalHens is exactly "250". int.Parse throws if totalHens is not a plain
        // integer string.
        if(int.Parse(totalHens) == 250 && check)
        {
           labAlert.SetActive(true);
            popUpHandler.AddNewNotification("LabAlert", labAlert, 5, -1, true);
            check = false;
        }
       
    }
    public void PopUpState()
    {
    }
    public void BlurEffect(bool state)
    {
        _camera.GetComponent<Blur>().enabled = state;
    }
  


    public void PopUpManager(GameObject obj,bool  popUpState)
    {
        // Opens only if no popup is open: sets the state, blurs the camera and enables the
        // background collider after 0.3 s.
        if(gameState != gameStates.isPopupEnable && popUpState )
        {
                gameState = gameStates.isPopupEnable;
                BlurEffect(true);
                Invoke("DilayColliderON", 0.3f);
                audio_.PlayOneShot(popUpOn);
            }
            else if (popUpState== false && gameState == gameStates.isPopupEnable)
            {
                gameState = gameStates.normelState;
                BlurEffect(false);
                 obj.SetActive(false);

            Invoke("DilayColliderOFF", 0.1f);
            audio_.PlayOneShot(popUpOff);
        }
            else
            {
                // Any other case only hides obj. For example, an open request made while another
                // popup is up leaves the first one shown.
                obj.SetActive(false);
            }
        
        
        
    }
    public GameObject _BGCollider;

    void DilayColliderOFF()
    {
        _BGCollider.SetActive(false);
    }
    void DilayColliderON()
    {
        _BGCollider.SetActive(true);
    }

    public void HidePopUp(GameObject obj, bool popUpState)
    {
        Debug.Log("gameState " + gameState + " PopUpValue " + popUpState);
        if (gameState != gameStates.isPopupEnable && popUpState)
        {
            Debug.Log("PopUp Active");
            gameState = gameStates.isPopupEnable;
            BlurEffect(true);
            // Each open flips applyRootMotion after enabling the animator.
            obj.GetComponent<Animator>().enabled = true;
            obj.GetComponent<Animator>().applyRootMotion = !obj.GetComponent<Animator>().applyRootMotion;
                
            audio_.PlayOneShot(popUpOn);
        }
        else if (popUpState == false && gameState == gameStates.isPopupEnable)
        {
            gameState = gameStates.normelState;
            BlurEffect(false);
            // Closed popups are moved off-screen to x -1000 rather than deactivated.
            obj.transform.GetComponent<RectTransform>().localPosition = new Vector3(-1000, 0, 0);
            audio_.PlayOneShot(popUpOff);
        }
        else
        {
            obj.transform.GetComponent<RectTransform>().localPosition = new Vector3(-1000, 0, 0);

        }
    }
  

    #endregion
    public void RestValues()
    {
        // The loop runs to 11 for vehicle slots; only the first totalHouseSlots are house lots.
        for (int i = 0; i < 11; i++)
        {
            if (i < totalHouseSlots)
            {
               
                // Clearing the slot makes InitHouse spawn nothing there on the next load, except
                // lot 0, which it refills.
                PlayerPrefs.SetInt("HouseSlot" + i.ToString(), 0);
                PlayerPrefs.SetString("HensInHouse" + i.ToString(), "0");
              
            }
            PlayerPrefs.SetInt("VehicleSlot" + i.ToString(), 0);


        }
        PlayerPrefs.SetString("CurrentEarning", "0");
        PlayerPrefs.SetFloat("EmptyHab", 1);
        PlayerPrefs.SetFloat("AccountingTricksbonus", 1);
        PlayerPrefs.SetFloat("SoulFood", 0);
        PlayerPrefs.SetInt("SiloLevel", 0);
        PlayerPrefs.SetInt("SiloCapacity", 60);
        PlayerPrefs.SetInt("TransportDepotLevel", 0);
        PlayerPrefs.SetInt("ResearchUpgraded", 0);
        PlayerPrefs.SetInt("ResearchLabLevel", 0);
        PlayerPrefs.SetFloat("EggLayingRate", 0);
        PlayerPrefs.SetFloat("EggValue", 0);
        PlayerPrefs.SetFloat("HatcheryRefill", 0);
        PlayerPrefs.SetFloat("EggValueBonus", 0);
        PlayerPrefs.SetFloat("HabsCapacity", 0);
        PlayerPrefs.SetFloat("AdditionalChickens", 0);
        PlayerPrefs.SetFloat("VehicleCapacity", 0);
        PlayerPrefs.SetFloat("Fleet", 0);
        PlayerPrefs.SetFloat("VehicleSpeed", 0);
        PlayerPrefs.SetFloat("HatcheryCapacity", 0);
        PlayerPrefs.SetFloat("DoubleEggValue_", 1);
        PlayerPrefs.SetFloat("TripleEggValue_", 1);
        PlayerPrefs.SetFloat("DoubleEggValue", 0);
        PlayerPrefs.SetFloat("TripleEggValue", 0);
        PlayerPrefs.SetInt("LabLevel", 0);
        PlayerPrefs.SetInt("TransportDepotLevel", 0);

        labUpgrades.ResetUpgrades();
    }
    public void CheckForTransportUpgrade()
    {
        // Acts only when Fleet has changed since the last check. At most one depot upgrade happens
        // per call, and only when the new value equals an entry in transportUpgrades.
        if (lastFleetValue != PlayerPrefs.GetFloat("Fleet", 0))
        {
            lastFleetValue = PlayerPrefs.GetFloat("Fleet", 0);
            Debug.Log("lastFleetValue " + lastFleetValue);
            for (int i = 0; i < transportUpgrades.Length; i++)
            {if(lastFleetValue == transportUpgrades[i])
                {
                    transportManager.UpgradeTransportDepot();
                    return;
                }
            }
        }
    }
    public void CheckForLabUpgrade()
    {
        if (lasttireVale != PlayerPrefs.GetInt("ResearchUpgraded", 0))
        {
            lasttireVale = PlayerPrefs.GetInt("ResearchUpgraded", 0);
           
            for (int i = 0; i < labUpgradLevel.Length; i++)
            {
                if (lasttireVale == labUpgradLevel[i])
                {
                    // The next prefab is chosen from LabLevel before UpgradeMainBuilding raises
                    // it, so labLevels must hold LabLevel + 2 entries.
                    UpgradeMainBuilding(ref labHolder, labLevels[PlayerPrefs.GetInt("LabLevel", 0) + 1], labPos, "LabLevel");
                    audio_.PlayOneShot(createHouse);
                    return;
                }
            }
        }
    }

    public void CasheAds()
    {
        // Does nothing when no object carries the "admob" tag.
        var admob_ = GameObject.FindGameObjectWithTag("admob");
        if(admob_ != null)
        {
            admob_.SendMessage("CacheInterstitialNew");
        }

    }


}
