// The host's part: the splash and gameplay scenes, built in code as a scene file would lay them out
// (objects, components, the values of their public fields and the listeners of their buttons).
// Art and sound are blank placeholders with a name. The ground is the x-z plane; the main camera
// looks down on it from the +x side, so z runs across the screen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds each scene's objects in code and wires their public fields to one another. Splash and
/// Gameplay are the entry points and the other methods are helpers. Gameplay sets the static
/// prefabs field before it calls Transport, which with Vehicle puts templates under it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// An inactive root holding templates: the hen, the drone, its cash box and reward, the
    /// vehicles, the package holder and the house, hatchery, lab and depot levels. Each Gameplay
    /// call replaces it with a new object.
    /// </summary>
    static GameObject prefabs;

    /// <summary>
    /// SetParent with false keeps the new object's local values relative to its parent; a null
    /// parent leaves the object at the scene root.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent?.transform, false);
        return go;
    }

    /// <summary>
    /// Sets the world position, so an object made under a parent is still placed in world
    /// coordinates. The lots under Houses, for example, sit at x -5.
    /// </summary>
    static GameObject At(GameObject go, float x, float y, float z)
    {
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// BoxCollider is added after the requested types and the scale is made uniform. Callers that
    /// need another shape set localScale again, as Ground does with 60 x 1 x 60.
    /// </summary>
    static GameObject Box(string name, GameObject parent, float x, float y, float z, float size, params Type[] types)
    {
        GameObject go = At(Make(name, parent, types.Append(typeof(BoxCollider)).ToArray()), x, y, z);
        go.transform.localScale = new Vector3(size, size, size);
        return go;
    }

    /// <summary>
    /// RectTransform is put first in the type list of every UI object.
    /// </summary>
    static GameObject Ui(string name, GameObject parent, params Type[] types) =>
        Make(name, parent, types.Prepend(typeof(RectTransform)).ToArray());

    /// <summary>
    /// A popup starts inactive, so it and everything under it stay hidden until something calls
    /// SetActive(true) on it.
    /// </summary>
    static GameObject Popup(string name, GameObject parent)
    {
        GameObject go = Ui(name, parent);
        go.SetActive(false);
        return go;
    }

    static Text Label(GameObject parent, string name, string text = "")
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Without an art name the Image has no sprite, and Host.Show lists it only if it is filled or
    /// not white.
    /// </summary>
    static Image Picture(GameObject parent, string name, string art = null)
    {
        Image image = Ui(name, parent).AddComponent<Image>();
        image.sprite = art == null ? null : Art(art);
        return image;
    }

    /// <summary>
    /// The Filled type is what makes Host.Show print the bar's fill amount.
    /// </summary>
    static Image Bar(GameObject parent, string name)
    {
        Image bar = Picture(parent, name);
        bar.type = Image.Type.Filled;
        return bar;
    }

    /// <summary>
    /// The listener is stored as a target, a method name and an optional argument. The argument
    /// lets one method serve several buttons, as WARP_Time does with 60 and 480 and NextEgg with -1
    /// and 1.
    /// </summary>
    static Button Press(GameObject parent, string name, UnityEngine.Object target, string method, object argument = null)
    {
        GameObject go = Ui(name, parent, typeof(Image));
        Button b = go.AddComponent<Button>();
        b.onClick.AddPersistentListener(target, method, argument);
        return b;
    }

    /// <summary>
    /// set runs right after the component is added, so the fields it fills are in place when the
    /// caller's next line reads them.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// Art and sound are blank objects with only a name; a sprite's name is what Host.Show prints
    /// in brackets, as in [gift].
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    static AudioClip Sound(string name) => new AudioClip { name = name };
    static Sprite[] Arts(params string[] names) => names.Select(Art).ToArray();
    /// <summary>
    /// Each builds count items from indexes 0 to count - 1 in order, so Each(4, ...) makes items 0,
    /// 1, 2 and 3.
    /// </summary>
    static T[] Each<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();

    public static void Splash()
    {
        // The Splash behaviour starts disabled and the consent popup keeps it as camera_. The
        // MainCamera tag marks this object as the splash scene's main camera.
        Splash splash = Add<Splash>(Make("Splash Camera", null, typeof(Camera)), s => s.enabled = false);
        splash.gameObject.tag = "MainCamera";
        // The ads object is tagged admob and starts inactive. Its three ad components are created
        // inside adshandler's set callback and assigned to its fields.
        GameObject ads = Make("Ads");
        ads.tag = "admob";
        ads.SetActive(false);
        Add<adshandler>(ads, a =>
        {
            a.cbscript = Add<ChartboostExample>(ads);
            a.admobscript = Add<GoogleMobileAdsDemoScript>(ads);
            a.UAds_ = Add<UAds>(ads);
        });
        // An empty, inactive object that the consent popup keeps as CB.
        GameObject chartboost = Make("Chartboost");
        chartboost.SetActive(false);
        GameObject canvas = Ui("Canvas", null);
        canvas.tag = "Canvas";
        // Consent is made with Ui, not Popup, so it is active from the start and its buttons can
        // be clicked at once, as with click Canvas/Consent/Accept.
        ConscentPopup consent = Add<ConscentPopup>(Ui("Consent", canvas), c =>
        {
            c.ads = ads;
            c.CB = chartboost;
            c.camera_ = splash;
        });
        Label(consent.gameObject, "Message", "We use ads to keep the farm free. Do you accept?");
        Press(consent.gameObject, "Accept", consent, "ConscentAccept");
        Press(consent.gameObject, "Privacy", consent, "PrivacyPolicy");
    }

    /// <summary>
    /// Builds the farm scene. Each object is created before a field is set to point at it, and most
    /// of GameHandler's fields are filled at the end, once all the parts exist.
    /// </summary>
    public static void Gameplay()
    {
        GameObject handlerObject = Make("Game Handler", null, typeof(AudioSource));
        GameHandler game = Add<GameHandler>(handlerObject);
        Add<testEvents>(handlerObject);
        // prefabs is replaced here, before Transport and Vehicle run below, since both put their
        // templates under it.
        prefabs = Make("Prefabs");
        prefabs.SetActive(false);

        // The camera looks down on the farm at 45 degrees from past x 100, where CameraZoom's pan
        // limits need it: x is then mostly depth, world y moves the view up and down the screen,
        // and the farm's z runs across it.
        GameObject cameraObject = At(Make("Main Camera", null, typeof(AudioSource), typeof(Blur), typeof(Twirl)), 110, 110, 0);
        // The MainCamera tag marks this as the scene's main camera. Blur starts switched off; when
        // enabled it is what Host.Show reports as blurred.
        cameraObject.tag = "MainCamera";
        // Euler(45, -90, 0) turns the view toward -x and tilts it 45 degrees down. From (110, 110,
        // 0) that line of sight reaches the ground at the origin.
        cameraObject.transform.rotation = Quaternion.Euler(45, -90, 0);
        cameraObject.GetComponent<Blur>().enabled = false;
        // The camera starts at orthographic size 28; CameraZoom gets a minOrthoSize of 22 and a
        // zoom speed of 0.02.
        Add<Camera>(cameraObject, c => c.orthographicSize = 28);
        Add<CameraZoom>(cameraObject, z =>
        {
            z.minOrthoSize = 22;
            z.orthoZoomSpeed = 0.02f;
        });
        // The pan box is the camera's start plus or minus 5 in x, 15 in y and 10 in z: (105, 95,
        // -10) to (115, 125, 10) around (110, 110, 0).
        DragCamera drag = Add<DragCamera>(cameraObject, d =>
        {
            d.MIN = new Vector3(105, 95, -10);
            d.MAX = new Vector3(115, 125, 10);
            d.cancelClickTime = 0.3f;
        });
        MoveCamera move = Add<MoveCamera>(cameraObject, m =>
        {
            // MoveCamera's bounds are read from DragCamera's fields after its set callback has
            // filled them.
            m.MIN = drag.MIN;
            m.MAX = drag.MAX;
        });
        // The orbit view stands at MouseOrbit's height and distance from the farm; a mouse drag moves
        // it over the ground.
        Add<MouseOrbit>(At(Make("Orbit View", null, typeof(Camera)), 0, 2, -15)).GetComponent<Camera>().orthographic = false;

        // The keyboard camera rig follows its target from above.
        GameObject rig = At(Make("Camera Rig"), 0, 30, 0);
        // The target stays at the origin. The rig's cameras are children made at the rig's own
        // position, 30 above it.
        GameObject target = Make("Camera Target");
        Add<CameraControl>(rig, c =>
        {
            // Rig Camera is orthographic with size 10 and Second Camera is perspective. Third
            // Camera gets its Camera from Make's type list, so only its GameObject is handed over.
            c.mainCamera = Add<Camera>(Make("Rig Camera", rig), r => r.orthographicSize = 10);
            c.secondCamera = Add<Camera>(Make("Second Camera", rig), r => r.orthographic = false);
            c.mainCameraObj = c.mainCamera.gameObject;
            c.secondCameraObj = c.secondCamera.gameObject;
            c.thirdCameraObj = Make("Third Camera", rig, typeof(Camera));
            c.mainCameraTransform = c.mainCamera.transform;
            c.targetObjectTransform = target.transform;
            // Two places on either side of the origin, at (5, 0, 5) and (-5, 0, -5), handed to
            // CameraControl as moveToLocation1 and moveToLocation2.
            c.moveToLocation1 = At(Make("Rig Place 1"), 5, 0, 5).transform;
            c.moveToLocation2 = At(Make("Rig Place 2"), -5, 0, -5).transform;
            c.followCenter = true;
        });

        // The farm: ground, buildings, the hen houses' lots, the road and the drones' routes.
        Box("Ground", null, 0, -1, 0, 1).transform.localScale = new Vector3(60, 1, 60);
        // The ground's centre is at y -1 and it is 1 thick, so its top is at y -0.5, the height of
        // the hen paths. Hatchery itself is a bare marker with no collider.
        GameObject hatchery = At(Make("Hatchery"), 0, 0, 9);
        // OnClick gets a buildingName that can differ from the object's name, as with Transport
        // for the depot, NewsPaper for the newspaper and Habitate for the hen house area.
        GameObject lab = Box("Lab", null, -5, 0, 9, 3, typeof(OnClick));
        lab.GetComponent<OnClick>().buildingName = "Lab";
        GameObject depot = Box("Transport Depot", null, 5, 0, 4, 3, typeof(OnClick));
        depot.GetComponent<OnClick>().buildingName = "Transport";
        Box("Silo", null, 5, 0, -4, 2, typeof(OnClick)).GetComponent<OnClick>().buildingName = "Silo";
        Box("Newspaper", null, 2, 0, -6, 1, typeof(OnClick)).GetComponent<OnClick>().buildingName = "NewsPaper";
        // Centred at (-5, 0.5, 0) and scaled 5 x 2 x 12, the area spans x -7.5 to -2.5, y -0.5 to
        // 1.5 and z -6 to 6. This covers the four lots at z 5, 2, -1 and -4.
        GameObject houseArea = Box("Hen House Area", null, -5, 0.5f, 0, 5, typeof(OnClick));
        houseArea.transform.localScale = new Vector3(5, 2, 12);
        houseArea.GetComponent<OnClick>().buildingName = "Habitate";
        // A 40 x 40 slab at height 10 above the farm, inactive at start; GameHandler gets it as
        // _BGCollider.
        GameObject blocker = Box("Popup Blocker", null, 0, 10, 0, 1);
        blocker.transform.localScale = new Vector3(40, 1, 40);
        blocker.SetActive(false);

        GameObject canvas = Ui("Canvas", null);
        canvas.tag = "Canvas";
        // PopUpHandler sits on the canvas and is shared with the lots, the ads manager, the
        // transport parts and GameHandler.
        PopUpHandler popUps = Add<PopUpHandler>(canvas);
        // Reset Camera calls ResetCamera on the main camera's CameraZoom.
        Press(canvas, "Reset Camera", cameraObject.GetComponent<CameraZoom>(), "ResetCamera");

        GameObject houses = Make("Houses");
        HouseParent houseParent = Add<HouseParent>(houses);
        // Lot i is named by its index and placed at z 5 - 3i, so lots 0 to 3 run from z 5 down to
        // z -4. Each lot gets index i, allign -1 and its own inactive Alert child.
        HousePlacements[] lots = Each(4, i => Add<HousePlacements>(At(Make(i.ToString(), houses), -5, 0, 5 - 3 * i), p =>
        {
            p.index = i;
            p.popUpHandler = popUps;
            p.allign = -1;
            p.alert = Make("Alert", p.gameObject);
            p.alert.SetActive(false);
        }));
        // Each of lots 0 to 2 lists the next lot as its only dependent; lot 3 gets no
        // dependentPosition here.
        for (int i = 0; i < 3; i++)
        {
            lots[i].dependentPosition = new[] { lots[i + 1] };
        }
        houseParent.house = lots;

        // The hen template counts running hens and follows waypoints at speed 4.
        GameObject hen = Make("Hen", prefabs, typeof(CountRunningHens));
        Add<WaypointAgent>(hen, a => a.Speed = 4);
        // Four hen paths with identical nodes, each spawning at (0, -0.5, 8) and ending at (-2.6,
        // -0.5, 0), inside the hen house area's x span. They start inactive, and GameHandler gets
        // them as waypointManager.
        GameObject[] henPaths = Each(4, i => Path("Hen Path " + i, hen, new Vector3(0, -0.5f, 8),
            new Vector3(0, -0.5f, 6), new Vector3(3.4f, -0.5f, 6), new Vector3(3.4f, -0.5f, 5), new Vector3(3.4f, -0.5f, 0), new Vector3(-2.6f, -0.5f, 0)));
        foreach (GameObject path in henPaths)
        {
            path.SetActive(false);
        }

        // The reward template is tagged TempCanvas and its label also carries CanvasText.
        GameObject reward = Ui("Drone Reward", prefabs);
        reward.tag = "TempCanvas";
        Text rewardText = Label(reward, "Reward");
        rewardText.gameObject.AddComponent<CanvasText>();
        // DroneReward appears twice. On the reward UI it holds the cash label; on the cash box it
        // holds the reward UI.
        Add<DroneReward>(reward, r => r.cashText = rewardText);
        GameObject cashBox = Box("Drone Cash Box", prefabs, 0, 0, 0, 0.6f, typeof(AudioSource));
        Add<DroneReward>(cashBox, r => r.reward = reward);
        Make("Box Model", cashBox);
        // The drone template is a 1.5 box moving at speed 4, and DroneHunt gives it the cash box
        // template.
        GameObject drone = Box("Drone", prefabs, 0, 0, 0, 1.5f, typeof(AudioSource));
        Add<WaypointAgent>(drone, a => a.Speed = 4);
        Add<DroneHunt>(drone, d => d.cashBox = cashBox);
        // Both drone paths fly at height 5 across the farm in opposite x directions. Path 0 runs
        // from x -10 to 10 with z falling from 6 to -2; path 1 runs from x 10 to -10 with z
        // falling from 2 to -6.
        GameObject[] dronePaths =
        {
            Path("Drone Path 0", drone, new Vector3(-10, 5, 6), new Vector3(0, 5, 2), new Vector3(10, 5, -2)),
            Path("Drone Path 1", drone, new Vector3(10, 5, 2), new Vector3(0, 5, -2), new Vector3(-10, 5, -6))
        };
        Add<DroneManager>(Make("Drone Manager"), d => d.dronepaths = dronePaths);

        // The top bar, the bottom panel and the notifications.
        Text timeTest = Label(canvas, "Away Time");
        GameObject barFrame = Ui("Interface_bar_regular_silhouette", canvas);
        // anchorMin y 0.9 puts the bar's lower edge at nine tenths of the canvas height.
        Ui("Bar", barFrame).GetComponent<RectTransform>().anchorMin = new Vector2(0, 0.9f);
        GameObject topBar = Ui("Top Bar", canvas);
        // The hatchery bar is shared with TopBarManager as reFillBar and with BoostManager as
        // hatcheryBar. The timer and the 2x cash label start hidden.
        Image refill = Bar(topBar, "Hatchery Bar");
        GameObject timer = Ui("Hatchery Timer", topBar);
        timer.SetActive(false);
        Text hatcheryTime = Label(timer, "Time");
        GameObject cashBoost = Ui("Cash Boost", topBar);
        Label(cashBoost, "Label", "2x cash");
        cashBoost.SetActive(false);

        GameObject notifications = Ui("Notifications", canvas);
        // A single notification template, hidden at start, that PopUpHandler gets as
        // notification_. Its button passes the notification object itself to
        // NotificationButtonPressed.
        GameObject notification = Ui("Notification", notifications, typeof(Image), typeof(Animator));
        // The icon is nested under a Frame picture, at
        // Canvas/Notifications/Notification/Frame/Icon.
        Image icon = Picture(Picture(notification, "Frame").gameObject, "Icon");
        Add<NOtification_anim>(notification, n =>
        {
            n.animator_ = notification.GetComponent<Animator>();
            n.image_ = icon;
        });
        notification.GetComponent<Animator>().applyRootMotion = true;
        Add<Button>(notification).onClick.AddPersistentListener(popUps, "NotificationButtonPressed", notification);
        notification.SetActive(false);

        GameObject bonus = Ui("Running Chicken Bonus", canvas, typeof(Animator));
        Text bonusText = Label(bonus, "Bonus");
        Add<RunningChickenPopup>(bonus, r => r.runningChickenBonus = bonusText);
        // The animator's Stop clip is given 0.5 and the method name DisableGameObject_. The bonus
        // object itself starts hidden.
        bonus.GetComponent<Animator>().AddClip("Stop", 0.5f, "DisableGameObject_");
        bonus.SetActive(false);
        GameObject labAlert = Ui("Lab Alert", canvas);
        Label(labAlert, "Text", "New research is waiting in the lab");
        labAlert.SetActive(false);
        // Six guide labels, all hidden, in the order GuideManager receives them. Guide 2, the one
        // about research, also carries LabGuide.
        GameObject guideHolder = Ui("Guides", canvas);
        string[] guideTexts =
        {
            "Hold the hen button to hatch chickens", "Tap the hen houses to build more", "Research in the lab raises your earnings",
            "Keep making chickens", "Hire vehicles to ship more eggs", "The lab has new research"
        };
        GameObject[] guides = Each(6, i => Label(guideHolder, "Guide " + i, guideTexts[i]).gameObject);
        Array.ForEach(guides, g => g.SetActive(false));
        guides[2].AddComponent<LabGuide>();
        Add<GuideManager>(Make("Guide Manager"), g => g.guides = guides);

        // The popups.
        GameObject housing = Popup("Hen Housing", canvas);
        // HousingManager's bar and maxCapacity are created inside its set callback, so they become
        // children of the popup right after the manager is added.
        HousingManager housingManager = Add<HousingManager>(housing, h =>
        {
            h.bar = Bar(housing, "Bar");
            h.maxCapacity = Label(housing, "Max Capacity");
        });
        GameObject lotList = Ui("Lots", housing);
        // Each lot box keeps only its Build button active; its name, bar, occupancy, image and
        // upgrade start hidden. The same box objects go to both HousingManager and GameHandler.
        housingManager.lotBox = Each(4, i =>
        {
            LotBox box = Add<LotBox>(Ui(i.ToString(), lotList));
            box.houseName = Label(box.gameObject, "Name").gameObject;
            box.bar = Ui("Bar", box.gameObject);
            Bar(box.bar, "Fill");
            box.occupancy = Label(box.gameObject, "Occupancy").gameObject;
            box.houseImage = Picture(box.gameObject, "Image").gameObject;
            // UpgradePlanel is the method name the Upgrade button's listener stores on the LotBox.
            box.upgrade = Press(box.gameObject, "Upgrade", box, "UpgradePlanel").gameObject;
            box.buildHouse = Press(box.gameObject, "Build", box, "BuildHouse").gameObject;
            Array.ForEach(new[] { box.houseName, box.bar, box.occupancy, box.houseImage, box.upgrade }, g => g.SetActive(false));
            return box.gameObject;
        });
        Press(housing, "Close", housingManager, "Close");

        // Offer i is named i + 1 and takes housePrices[i], so offer 1 costs 20 and offer 4 costs
        // 50000; the prices are strings.
        string[] housePrices = { "20", "500", "5000", "50000" };
        GameObject houseUpgrade = Popup("House Upgrade", canvas);
        HouseUpgradePanel upgradePanel = Add<HouseUpgradePanel>(houseUpgrade);
        upgradePanel.house = Each(4, i =>
        {
            UpgradeHouse offer = Add<UpgradeHouse>(Ui((i + 1).ToString(), houseUpgrade), u => u.price = housePrices[i]);
            offer.houseImage = Picture(offer.gameObject, "Image");
            offer.houseName = Label(offer.gameObject, "Name");
            offer.houseRange = Label(offer.gameObject, "Range");
            offer.housePrice = Label(offer.gameObject, "Price");
            offer.upgradeButton = Press(offer.gameObject, "Buy", offer, "Upgrade");
            return offer.gameObject;
        });
        Press(houseUpgrade, "Close", upgradePanel, "Close");
        // HousingManager gets the upgrade popup as houseUpgrade.
        housingManager.houseUpgrade = houseUpgrade;

        GameObject silo = Popup("Grain Silo", canvas);
        Label(silo, "Text", "The silo keeps the farm running while you are away");
        // The silo's GrainSilo is created inline as the Close button's target.
        Press(silo, "Close", Add<GrainSilo>(silo), "Close");
        // HouseNotification serves both the house and depot notices, and LabGuide both the chicken
        // and lab notices. Each OK button calls OKButton on the script its own Notice call added.
        GameObject houseNotice = Notice(canvas, "House Notification", "A hen house is nearly full", typeof(HouseNotification), "OKButton");
        GameObject depotNotice = Notice(canvas, "Depot Notification", "Shipping is nearly full", typeof(HouseNotification), "OKButton");
        GameObject chickenNotice = Notice(canvas, "Chicken Guide", "Keep making chickens", typeof(LabGuide), "OKButton");
        GameObject labNotice = Notice(canvas, "Lab Guide", "New research is waiting in the lab", typeof(LabGuide), "OKButton");

        GameObject gift = Popup("Gift", canvas);
        CashBoxPopUp giftBox = Add<CashBoxPopUp>(gift, c =>
        {
            c.cash = Label(gift, "Cash");
            c.giftType = Label(gift, "Gift Type");
            // statment_ holds two captions, for a small and a big gift.
            c.statment_ = new[] { "A small gift", "A big gift" };
            c.cashCollect = Sound("cash");
        });
        Press(gift, "Collect", giftBox, "Collect");
        Press(gift, "Close", giftBox, "Close");

        GameObject video = Popup("Video Ad", canvas);
        VideoAdPopUp videoPopUp = Add<VideoAdPopUp>(video, v => v.cashText = Label(video, "Cash"));
        Press(video, "Watch", videoPopUp, "WatchVideo");
        Press(video, "Close", videoPopUp, "Close");
        // AdsManager gets the video popup and the PopUpHandler, with a startTime of 5 and a
        // recallTime of 30.
        Add<AdsManager>(Make("Ads Manager"), a =>
        {
            a.popUpHandler = popUps;
            a.watchVideoPopUp = video;
            a.startTime = 5;
            a.recallTime = 30;
        });

        GameObject welcome = Popup("Welcome Back", canvas);
        AwayRewardManager away = Add<AwayRewardManager>(welcome, a =>
        {
            a.rewardCash = Label(welcome, "Cash");
            a.rewardChickens = Label(welcome, "Chickens");
            // Three silo pictures, each with a filled Fill bar beneath it.
            a.silosLevels = Each(3, i =>
            {
                Image image = Picture(welcome, "Silo " + i);
                Bar(image.gameObject, "Fill");
                return image;
            });
        });
        away.collectRewardButton = Press(welcome, "Collect", away, "CollectReward");
        Press(welcome, "Close", away, "Close");

        LaboratoryPanel laboratory = Laboratory(canvas);
        // eggvalue must be set before EggPopup, which reads it for each egg's value and
        // description; if it were null, values[i] would throw inside Egg's set callback.
        game.eggvalue = new[] { "1", "5", "25", "125", "600", "3000" };
        Egg egg = EggPopup(canvas, game);

        GameObject prestige = Popup("Prestige", canvas);
        // The prestige manager's values are strings, except timeIncrement.
        PrestigeManager prestigeManager = Add<PrestigeManager>(Make("Prestige Manager"), p =>
        {
            p.fillLevel_SoleEgg = "0";
            p.timeIncrement = 1;
            p.soleEggCompleteRange = "10";
        });
        Prestige prestigePanel = Add<Prestige>(prestige, p =>
        {
            p.prestigeManager = prestigeManager;
            p.fillBar = Bar(prestige, "Fill");
            p.currPrestigeEggs = Label(prestige, "Current");
            p.totalPrestigeEggs = Label(prestige, "Total");
            p.earningBonus = Label(prestige, "Bonus");
        });
        Press(prestige, "Prestige", prestigePanel, "PrestigeButton");
        Press(prestige, "Close", prestigePanel, "Close");

        // The main menu is made with Ui, not Popup, so it is active from the start; the bottom
        // panel's Menu button calls SetActive(true) on it.
        GameObject menu = Ui("Main Menu", canvas);
        MainMenu mainMenu = Add<MainMenu>(menu, m =>
        {
            m.soundOnSprite = Art("sound on");
            m.soundOffSprite = Art("sound off");
        });
        // The Sound button's own Image is handed to MainMenu as soundImage, alongside the two
        // sound sprites set above.
        mainMenu.soundImage = Press(menu, "Sound", mainMenu, "Sound").GetComponent<Image>();
        Press(menu, "Rate", mainMenu, "Rate");
        Press(menu, "More Games", mainMenu, "MoreGame");
        Press(menu, "Privacy", mainMenu, "PrivacyPolicy");
        Press(menu, "Close", mainMenu, "Close");
        GameObject links = Ui("Links", menu);
        // Buttons_Ads keeps the Rate link's object as ratebutton.
        Buttons_Ads linkButtons = Add<Buttons_Ads>(links);
        linkButtons.ratebutton = Press(links, "Rate", linkButtons, "RateGame").gameObject;
        Press(links, "More Games", linkButtons, "MoreGames");
        Press(links, "Facebook", linkButtons, "FacebookLike");
        Press(links, "Privacy", linkButtons, "PrivacyPolicy");
        Press(links, "Game Over Ad", linkButtons, "Gameover");

        GameObject boost = Popup("Boost", canvas);
        Boost boostPanel = Add<Boost>(boost);
        // BoostManager gets the hatchery time label and bar, the boost popup, the 2x label and the
        // main camera's Twirl. boostCost is indexed like the five boost buttons built below.
        BoostManager boosts = Add<BoostManager>(Make("Boost Manager"), b =>
        {
            b.hatcheryTime = hatcheryTime;
            b.hatcheryBar = refill.gameObject;
            b.boostPopUp = boost;
            b.cashBoostPopup = cashBoost;
            b.boostCost = new[] { 5, 8, 3, 10, 0 };
            b.goldenEggOnAds = 5;
            b.hatcheryBonusTime = 60;
            b.hatcheryBonusCost = 5;
            b.cashBoostTime = 2;
            b.camera_ = cameraObject.GetComponent<Twirl>();
        });
        // boostNames, boostCalls and boostArguments are parallel: button i is named boostNames[i]
        // and calls boostCalls[i] with boostArguments[i]. So the two WARP buttons share WARP_Time,
        // with 60 and 480.
        string[] boostNames = { "Infinite Hatchery", "Cash 2x", "WARP 60", "WARP 480", "Golden Eggs" };
        string[] boostCalls = { "InfiniteHatcheryButton", "CashBoost", "WARP_Time", "WARP_Time", "GetGolderEggs" };
        object[] boostArguments = { null, null, 60, 480, null };
        boosts.boostButton = Each(5, i =>
        {
            Button b = Press(boost, boostNames[i], boosts, boostCalls[i], boostArguments[i]);
            Add<Boosters>(b.gameObject, s =>
            {
                s.boostNumber = i;
                s._button = b;
                s.eggText = Label(b.gameObject, "Cost");
                // boostType is true for the first four buttons and false for Golden Eggs.
                s.boostType = i < 4;
                s.boostManager = boosts;
            });
            return b;
        });
        // The manager reuses labels from the buttons. Button 0's Cost label is the hatchery bonus
        // text, and button 1's Cost label object and a new Timer label serve the 2x cash boost.
        boosts.hatcheryBonusText = boosts.boostButton[0].GetComponent<Boosters>().eggText;
        boosts.cashBoostCost = boosts.boostButton[1].GetComponent<Boosters>().eggText.gameObject;
        boosts.boosTimeText = Label(boosts.boostButton[1].gameObject, "Timer");
        boostPanel.boostManager = boosts;
        boostPanel.hatcheryBonus = boosts.boostButton[0];
        boostPanel.Cash2xBonus = boosts.boostButton[1];
        boostPanel.WARP1Bonus = boosts.boostButton[2];
        boostPanel.WARP8Bonus = boosts.boostButton[3];
        boostPanel.golderEggs = boosts.boostButton[4];
        Press(boost, "Close", boostPanel, "Close");

        Add<TopBarManager>(topBar, t =>
        {
            t.activeHen = Label(topBar, "Hens");
            t.currCash = Label(topBar, "Cash");
            t.cashPerSec = Label(topBar, "Cash Per Sec");
            t.goldenEggs = Label(topBar, "Golden Eggs");
            t.reFillBar = refill;
            t.egg = egg;
            // The egg button calls SetActive(true) directly on the egg popup's object.
            t.eggButton = Press(topBar, "Egg Button", egg.gameObject, "SetActive", true).gameObject;
        });

        GameObject bottom = Ui("Bottom Panel", canvas, typeof(AudioSource));
        // anchorMax y 0.15 keeps the panel in the lower 15 percent of the canvas. Both camera
        // scripts get this panel as BottonPanelBase.
        bottom.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.15f);
        drag.BottonPanelBase = move.BottonPanelBase = bottom;
        BottomPanel bottomPanel = Add<BottomPanel>(bottom, b =>
        {
            b.refillHensBartime = 10;
            b.nextChichenTime = 0.25f;
            b.chickensSounds = Sound("chickens");
            b.singleChicken = Sound("chicken");
        });
        Button henButton = Press(bottom, "Hen Button", bottomPanel, "HenButton");
        // Besides its onClick listener, the hen button has an EventTrigger: PointerDown calls
        // ButtonState(true) and PointerUp calls ButtonState(false). So hold Canvas/Bottom
        // Panel/Hen Button 2 calls ButtonState(true), runs 40 frames, calls ButtonState(false) and
        // then HenButton.
        EventTrigger trigger = Add<EventTrigger>(henButton.gameObject);
        foreach (EventTriggerType type in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp })
        {
            var entry = new EventTrigger.Entry { eventID = type };
            entry.callback.AddPersistentListener(bottomPanel, "ButtonState", type == EventTriggerType.PointerDown);
            trigger.triggers.Add(entry);
        }
        bottomPanel.henButtons = henButton.gameObject;
        bottomPanel.buttons = Ui("Buttons", bottom);
        Press(bottomPanel.buttons, "Lab", bottomPanel, "ShowLab");
        // Boost, Prestige and Menu open their panels through SetActive(true); Lab goes through
        // BottomPanel.ShowLab.
        Press(bottomPanel.buttons, "Boost", boost, "SetActive", true);
        Press(bottomPanel.buttons, "Prestige", prestige, "SetActive", true);
        Press(bottomPanel.buttons, "Menu", menu, "SetActive", true);
        bottomPanel.guide1 = Label(bottom, "Guide 1", "Tap or hold the hen button").gameObject;
        bottomPanel.guide2 = Label(bottom, "Guide 2", "Fill your hen house").gameObject;
        bottomPanel.guide3 = Label(bottom, "Guide 3", "Well done! Explore the farm").gameObject;
        Array.ForEach(new[] { bottomPanel.guide1, bottomPanel.guide2, bottomPanel.guide3 }, g => g.SetActive(false));

        popUps.notification_ = notification;
        // notificationImages and popUps_ are parallel arrays of seven, with image i paired to
        // popup i; the gift popup fills slots 0 and 1.
        popUps.notificationImages = Arts("gift", "newspaper", "alert1", "truck", "chicken", "lab", "video");
        popUps.popUps_ = new[] { gift, gift, houseNotice, depotNotice, chickenNotice, labNotice, video };

        // Transport runs after prefabs and the PopUpHandler's arrays are set up, and it uses the
        // depot and GameHandler.
        TransportManager transport = Transport(canvas, game, depot, popUps);

        string[] houseNames = { "Coop", "Shed", "Barn", "Manor" };
        // Four house templates under prefabs, each with InitHouse placing set to its index. The
        // names, images and basic capacities use the same indexes.
        game.henHouse = Each(4, i => Add<InitHouse>(Make(houseNames[i], prefabs), h => h.placing = i).gameObject);
        game.houseImages = Arts(houseNames);
        game.houseName = houseNames;
        game.houseCapacityBasic = new[] { "50", "200", "1000", "5000" };
        // houseCapacity, house and numberOfHens start as four empty slots.
        game.houseCapacity = new string[4];
        game.house = new GameObject[4];
        game.housePosit = lots;
        game.lotBox = housingManager.lotBox;
        game.waypointManager = henPaths;
        game.numberOfHens = new string[4];
        game.awayTimeChickenHolder = new[] { "0", "0", "0", "0" };
        // The three away-time totals all start as the string 0.
        game.totalAwayTimeChickens = game.awaytimeChickens = game.awayTimeCash = "0";
        // Six hatchery levels and four lab levels, numbered from 1, are templates under prefabs.
        // Their places are children of the Hatchery marker and the Lab box.
        game.hatcheryLevel = Each(6, i => Make("Hatchery " + (i + 1), prefabs));
        game.labLevels = Each(4, i => Make("Lab " + (i + 1), prefabs));
        game.hatcheryPos = Make("Hatchery Pos", hatchery).transform;
        game.labPos = Make("Lab Pos", lab).transform;
        game.vehicleHolder = transport.vehicleHolder;
        game.transportManager = transport;
        game.transportUpgrades = new float[] { 1, 2, 3 };
        game.labUpgradLevel = new float[] { 5, 15, 30 };
        game.henHousing = housing;
        game.upgradeHouse = houseUpgrade;
        game.grainSilo = silo;
        game.popUpHandler = popUps;
        // The hen house area, the popup blocker and the main camera are handed over as _collider,
        // _BGCollider and _camera.
        game._collider = houseArea;
        game._BGCollider = blocker;
        game._camera = cameraObject;
        game.timeTest = timeTest;
        game.welcomeBackPopUp = welcome;
        game.cashBoxPopUp = gift;
        game.labAlert = labAlert;
        game.labUpgrades = laboratory;
        game.RunningChickenBonusPopup = bonus;
        game.reFillValue = 20;
        game.fillAmountValue = 1;
        game.popUpOn = Sound("popup on");
        game.popUpOff = Sound("popup off");
        game.createHouse = Sound("build");
        game.labUpgrade = Sound("research");
        game.cashBoxReward = Sound("cash");
        game.click = Sound("click");
        game.emptyHatchery = Sound("empty");
        game.morningChicken = Sound("morning");
    }

    // A waypoint path: child 0 is where its entities appear, the other children are its nodes.
    static GameObject Path(string name, GameObject entity, Vector3 spawn, params Vector3[] nodes)
    {
        // The Spawn child is made before any node, which keeps it as child 0.
        GameObject path = Make(name);
        WaypointManager manager = Add<WaypointManager>(path);
        // Every path, whether for hens or drones, gets a DroneSpawner holding the entity template
        // as m_agentPrefab.
        Add<DroneSpawner>(path, s => s.m_agentPrefab = entity);
        At(Make("Spawn", path), spawn.x, spawn.y, spawn.z);
        for (int i = 0; i < nodes.Length; i++)
        {
            // Nodes are named from 1 and added to waypointNodes in order, so Node 1 is the first
            // stop after the spawn.
            manager.waypointNodes.Add(Add<WaypointNode>(At(Make("Node " + (i + 1), path), nodes[i].x, nodes[i].y, nodes[i].z)));
        }
        return path;
    }

    static GameObject Notice(GameObject canvas, string name, string text, Type script, string close)
    {
        GameObject popup = Popup(name, canvas);
        Label(popup, "Text", text);
        // The given script type is added to the popup and becomes the OK button's target, with
        // close as the method name.
        Press(popup, "OK", popup.AddComponent(script), close);
        return popup;
    }

    static LaboratoryPanel Laboratory(GameObject canvas)
    {
        GameObject panelObject = Popup("Laboratory", canvas);
        // The laboratory panel carries its own AudioSource.
        panelObject.AddComponent<AudioSource>();
        (string title, string detail, float factor, string pref)[] research =
        {
            ("Comfortable Nests", "Egg laying rate", 10, "EggLayingRate"),
            ("Nutritional Supplements", "Egg value", 10, "EggValue"),
            ("Better Incubators", "Hatchery refill rate", 10, "HatcheryRefill"),
            ("Larger Habitats", "Hen house capacity", 10, "HabsCapacity"),
            ("Bigger Trucks", "Vehicle capacity", 10, "VehicleCapacity"),
            ("Hatchery Expansion", "Hatchery capacity", 5, "HatcheryCapacity"),
            ("Running Chickens", "Running chicken bonus", 1, "EggValueBonus"),
            ("Internal Hatcheries", "Chickens every 30 seconds", 2, "AdditionalChickens"),
            ("Fleet Size", "Vehicle slots", 1, "Fleet"),
            ("Faster Trucks", "Vehicle speed", 10, "VehicleSpeed"),
            ("Double Egg Value", "Earnings times two", 1, "DoubleEggValue"),
            ("Triple Egg Value", "Earnings times three", 1, "TripleEggValue"),
            ("Soul Food", "Soul egg bonus", 10, "SoulFood")
        };
        // Each research entry has a title, a detail line, a factor and the key it is stored under,
        // and row i below follows research[i].
        LaboratoryPanel panel = Add<LaboratoryPanel>(panelObject);
        // Price k of research i is 10 × (i + 1) × 5^k. So Comfortable Nests costs 10, 50, 250 and
        // 1250, and Fleet, the only entry with three prices, costs 90, 450 and 2250.
        panel.lab = Each(research.Length, i => new LaboratoryPanel.labUpgrades
        {
            upgradeTitle = research[i].title,
            upgradeDetail = research[i].detail,
            mulipulFactor = research[i].factor,
            playPref = research[i].pref,
            image = Art(research[i].title),
            price = Each(research[i].pref == "Fleet" ? 3 : 4, k => (10 * (i + 1) * (int)Math.Pow(5, k)).ToString())
        });
        GameObject tiers = Ui("Tiers", panelObject);
        // Three tier labels named 0, 5 and 15, with empty text.
        panel.TierValue = new[] { "0", "5", "15" }.Select(n => Label(tiers, n)).ToArray();
        for (int i = 0; i < research.Length; i++)
        {
            // Row i is named by its index, and every row has a CanvasGroup.
            LabUpgrades row = Add<LabUpgrades>(Ui(i.ToString(), panelObject, typeof(CanvasGroup)));
            row.image = Picture(row.gameObject, "Image");
            row.bar = Bar(row.gameObject, "Bar");
            row.title = Label(row.gameObject, "Title");
            row.titleDetail = Label(row.gameObject, "Detail");
            row.upgradeNumber = Label(row.gameObject, "Level");
            row.barValue = Label(row.gameObject, "Bar Value");
            // Rows 0 to 4 share tier label 0, rows 5 to 8 share label 5 and rows 9 to 12 share
            // label 15.
            row.tireUnlockText = panel.TierValue[i < 5 ? 0 : i < 9 ? 1 : 2];
            GameObject buy = Ui("Buy", row.gameObject, typeof(Image), typeof(Button));
            Label(buy, "Label", "RESEARCH");
            Label(buy, "Price");
        }
        Press(panelObject, "Close", panel, "Close");
        return panel;
    }

    static Egg EggPopup(GameObject canvas, GameHandler game)
    {
        GameObject popup = Popup("Egg", canvas);
        string[] titles = { "Plain Egg", "Brown Egg", "Speckled Egg", "Silver Egg", "Golden Egg", "Crystal Egg" };
        // prices[i] is both the discover and the upgrade price of egg i, so the plain egg costs 0
        // for each.
        string[] prices = { "0", "5000", "100000", "2000000", "50000000", "1000000000" };
        string[] values = game.eggvalue;
        Egg egg = Add<Egg>(popup, e =>
        {
            e.gameHandler = game;
            // Egg i's description is built from eggvalue[i], so the brown egg reads Worth 5 an
            // egg.
            e.eggDetails = Each(6, i => new Egg.EggDetails
            {
                eggImage = Art(titles[i]),
                eggTitle = titles[i],
                eggValue = values[i],
                eggDiscription = "Worth " + values[i] + " an egg",
                eggDiscoverPrice = prices[i],
                eggUpgradePrice = prices[i]
            });
            e.eggThumbGray = Art("unknown egg");
            e.eggImage = Picture(popup, "Image");
            e.currFV = Label(popup, "Farm Value");
            e.buttonReplacementText = Label(popup, "State");
            GameObject title = Ui("Title Panel", popup);
            e.eggTitle = Label(title, "Title");
            e.eggDiscription = Label(title, "Description");
            e.eggValue = Label(Ui("Value Panel", popup), "Value");
            GameObject next = Ui("Next Panel", popup);
            e.eggvalueFrom_NextEggs = Label(next, "From");
            e.eggvalueTo_NextEggs = Label(next, "To");
            e.eggImageCurrEggs = Picture(next, "Current Image");
            e.eggImagToEggs = Picture(next, "Next Image");
            e.farmValueButton = Press(popup, "Upgrade", e, "UpgradeEgg");
            e.discoveredEggText = Label(e.farmValueButton.gameObject, "Price");
            e.undiscoveredEggText = Label(Ui("Undiscovered Panel", popup), "Price");
            // The Undiscovered Panel is reached through its label's parent and hidden at start.
            e.undiscoveredEggText.transform.parent.gameObject.SetActive(false);
            e.unDiscoveredEgg = Picture(popup, "Unknown Egg", "unknown egg").gameObject;
            e.farmValue = Ui("Farm Value Panel", popup);
            GameObject thumbs = Ui("Thumbs", popup);
            // Six thumbnail pictures named 0 to 5, one for each egg detail.
            e.eggThumbs = Each(6, i => Picture(thumbs, i.ToString()));
        });
        // Previous and Next share NextEgg, with -1 and 1 as the step.
        Press(popup, "Previous", egg, "NextEgg", -1);
        Press(popup, "Next", egg, "NextEgg", 1);
        Press(popup, "Close", egg, "Close");
        return egg;
    }

    static TransportManager Transport(GameObject canvas, GameHandler game, GameObject depot, PopUpHandler popUps)
    {
        // Transport Manager is an active UI object. The vehicle holder and upgrade popups are its
        // children, at paths such as Canvas/Transport Manager/Vehicle Holder.
        GameObject managerObject = Ui("Transport Manager", canvas);
        TransportManager transport = Add<TransportManager>(managerObject);
        // names, prices and vehicleCapacityBasic share indexes: the Pickup costs 50 and carries
        // 100, and the Semi costs 40000 and carries 12000, all as strings.
        string[] names = { "Pickup", "Van", "Truck", "Semi" };
        string[] prices = { "50", "800", "6000", "40000" };
        transport.vehicleCapacityBasic = new[] { "100", "500", "2500", "12000" };
        transport.vehicleCenter = Each(4, i => new TransportManager.transport { vehicleName = names[i], vehicleImage = Art(names[i]), price = prices[i] });
        // The four hired vehicles carry no package.
        transport.Vehicle = Each(4, i => Vehicle(names[i], null));
        // The package holder template answers clicks with buildingName CashBox. Its Package child
        // has an Animator given a clip with 1 and the method name AnimationEnd.
        GameObject package = Box("Package Holder", prefabs, 0, 0, 0, 1, typeof(OnClick));
        package.GetComponent<OnClick>().buildingName = "CashBox";
        Make("Package", package, typeof(Animator), typeof(Package)).GetComponent<Animator>().AddClip(null, 1, "AnimationEnd");
        // Only the cash van carries the package template; the news van carries none.
        transport.deliveryVehicle = new[] { Vehicle("Cash Van", package), Vehicle("News Van", null) };
        transport.deliveryVehicleHolder = new GameObject[2];
        transport.holdVehicle = new GameObject[4];
        // posit holds a single point, (7, 0, 14).
        transport.posit = new[] { new Vector3(7, 0, 14) };
        transport.nextVehicleTime = 10;
        transport.cashArrivelTime = 30;
        transport.transportDepot = Each(4, i => Make("Depot " + (i + 1), prefabs));
        transport.transportDepotPos = Make("Depot Pos", depot).transform;
        transport.packageHolder = new GameObject[3];
        // The three package places are children of the depot at (7, 0, 3), (7, 0, 2) and (7, 0,
        // 1).
        transport.packageHolderPos = Each(3, i => At(Make("Package Pos " + i, depot), 7, 0, 3 - i).transform);
        // One inactive Alert under the depot is shared by TransportManager and TransportPlacement.
        transport.alert = Make("Alert", depot);
        transport.alert.SetActive(false);
        transport.popUpHandler = popUps;
        Add<TransportPlacement>(depot, p =>
        {
            p.transportManager = transport;
            p.gameHandler = game;
            p.alert = transport.alert;
            p.popUpHandler = popUps;
        });

        GameObject holder = Popup("Vehicle Holder", managerObject);
        VehicleHolder vehicles = Add<VehicleHolder>(holder, v =>
        {
            v.shippingRate = Label(holder, "Rate");
            v.bar = Bar(holder, "Bar");
            // fleetSize starts at 1, while four slots are built below.
            v.fleetSize = 1;
        });
        vehicles.vehicleLot = Each(4, i =>
        {
            // Slot i gets slotNumber i.
            Shipping slot = Add<Shipping>(Ui("Slot " + i, holder), s => s.slotNumber = i);
            slot.vehicleName = Label(slot.gameObject, "Name");
            slot.vehicleImage = Picture(slot.gameObject, "Image");
            slot.capacity = Label(slot.gameObject, "Capacity");
            slot.hireVehicleButton = Press(slot.gameObject, "Hire", slot, "HireVehicle");
            slot.vehicleLock = Ui("Lock", slot.gameObject);
            slot.emptySlotImage = Ui("Empty", slot.gameObject);
            return slot.gameObject;
        });
        Press(holder, "Close", vehicles, "Close");
        transport.vehicleHolder = holder;

        GameObject upgrade = Popup("Vehicle Upgrade", managerObject);
        VehicleUpgradePanel panel = Add<VehicleUpgradePanel>(upgrade);
        panel.availVehicle = Each(4, i =>
        {
            // Card i is named after vehicle i and gets VechicleLevel i + 1, so the Pickup is level
            // 1 and the Semi level 4.
            VehicleUpgrade card = Add<VehicleUpgrade>(Ui(names[i], upgrade), c => c.VechicleLevel = i + 1);
            card.vehicleName = Label(card.gameObject, "Name");
            card.vehicleImage = Picture(card.gameObject, "Image");
            card.capacity = Label(card.gameObject, "Capacity");
            card.vehiclePrice = Label(card.gameObject, "Price");
            card.upgradeVehicle = Press(card.gameObject, "Buy", card, "Upgrade");
            return card.gameObject;
        });
        Press(upgrade, "Close", panel, "Close");
        transport.upgradePanel = upgrade;
        return transport;
    }

    // A vehicle drives down the road, stops at the depot (dropping its package, if it has one) and
    // drives on.
    static GameObject Vehicle(string name, GameObject package)
    {
        // Vehicles are templates under prefabs.
        GameObject vehicle = Make(name, prefabs);
        Add<VehicleTransformation>(vehicle, v =>
        {
            // Maxspeed and speed both start at 8. stopPoint z 4 matches the depot's z, and
            // endingPosition z -14 mirrors posit's z 14.
            v.Maxspeed = v.speed = 8;
            v.stopPoint = new Vector3(0, 0, 4);
            v.endingPosition = new Vector3(0, 0, -14);
            v.waitingTime = 1;
            v.package_ = package;
        });
        // The Wheel child carries WheelRotation.
        Make("Wheel", vehicle, typeof(WheelRotation));
        return vehicle;
    }
}
