/*
 * Runs the hatchery panel: each frame it refills gameHandler.fillAmountValue toward 1, spawns hens
 * while the hold flag is set, and steps a first-run guide. HenButton puts one hen into the first
 * house lot with spare capacity, then raises that lot's count and the total, both kept as numeric
 * strings through PriceHandler. Two PlayerPrefs keys built from the GameObject name record whether
 * the start guide and the hatchery-empty notice have been shown; Start reads them through
 * InitValue before Update uses the flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class BottomPanel : MonoBehaviour
{
    public GameObject henPref;
    private GameHandler gameHandler;

    public float timer=0;


    public float refillHensBartime;
    private PopUpHandler popUpHandler;
    private bool isHatcheryGuideAvail;


    public GameObject guide1;
    public GameObject guide2;
    public GameObject guide3;
    public GameObject buttons;
    public GameObject henButtons;
    private bool isStartGuideAvail; 
    private int start;


    public bool buttonState = false;
    public float nextChichenTime;
    private float currTime;

    private AudioSource audio_;
    public AudioClip chickensSounds;
    public AudioClip singleChicken;

    void Start()
    {
        start = 0;
        if (gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();            
        }

        audio_ = GetComponent<AudioSource>();
        popUpHandler = GameObject.Find("Canvas").GetComponent<PopUpHandler>();
        InitValue();
        currTime = nextChichenTime;
    }

    // Update is called once per frame
    void Update()
    {
        
        timer += Time.deltaTime;

        // Refill starts only after a second has passed since the last spawn, because HenButton
        // resets timer. The rate divides by the refill time shortened by the HatcheryRefill
        // percentage: with refillHensBartime 10 and HatcheryRefill 50, 10 / 1.5 is about 6.7, so
        // an empty bar fills in about 6.7 seconds.
        if (timer > 1f && gameHandler.fillAmountValue < 1)
        {
            gameHandler.fillAmountValue += Time.deltaTime / (refillHensBartime / (1f + PlayerPrefs.GetFloat("HatcheryRefill", 0) / 100));
        }
        ChickensSound();

        if (isHatcheryGuideAvail)
        {
            // Exact equality works because HenButton writes 0 when the bar is not above zero.
            if (gameHandler.fillAmountValue == 0)
            {
                popUpHandler.AddNewNotification("HatcheryEmpty");
                isHatcheryGuideAvail = false;
                // Marks the notice as shown so later sessions skip it.
                PlayerPrefs.SetInt(gameObject.name + "1", 1);
            }
        }

        if (isStartGuideAvail)
        {
            StartGuide();
        }

        // currTime only grows while the hold flag is set. Start seeds it with nextChichenTime, so
        // the first held frame spawns at once. After that a hen follows every nextChichenTime
        // seconds of holding: 0.2 gives about five per second.
        if (buttonState)
        {
                currTime += Time.deltaTime;
        }
        if (nextChichenTime<currTime)
        {
            currTime = 0;
            HenButton();
        }

        // Hen buttons stop taking touches while the welcome-back popup is open.
        henButtons.GetComponent<Image>().raycastTarget = !gameHandler.welcomeBackPopUp.activeSelf;       
    }
    private void InitValue()
    {
        IsHatcheryGuideAvail();
    }

    /// <summary>
    /// A stored 0 or a missing key means not shown yet. The key with "1" appended tracks the
    /// hatchery-empty notice, and the bare name tracks the start guide.
    /// </summary>
    private void IsHatcheryGuideAvail()
    {
        if (PlayerPrefs.GetInt(gameObject.name+"1", 0) == 0)
        {
            isHatcheryGuideAvail = true;
        }
        else
        {
            isHatcheryGuideAvail = false;
        }

        if (PlayerPrefs.GetInt(gameObject.name, 0) == 0)
        {
            isStartGuideAvail = true;
        }
        else
        {
            isStartGuideAvail = false;
        }
    }

    public void ButtonState(bool button)
    {
        buttonState = button;
    }

    /// <summary>
    /// Does nothing while the welcome-back popup is open. When every house is full it returns
    /// before playing a sound or changing any count.
    /// </summary>
    public void HenButton()
    {
        if (!gameHandler.welcomeBackPopUp.activeSelf)
        {
            if (gameHandler.fillAmountValue > 0)
            {
                timer = 0;
                int availableLot = AvailableHensLot();
                if (availableLot == -1)
                {
                    return;
                }
                audio_.PlayOneShot(singleChicken);
                gameHandler.waypointManager[availableLot].GetComponent<DroneSpawner>().CreateHens();
                gameHandler.ReFillManager();
                gameHandler.numberOfHens[availableLot] = PriceHandler.AddNumbers(gameHandler.numberOfHens[availableLot], "1");
                gameHandler.totalHens = PriceHandler.AddNumbers(gameHandler.totalHens, "1");
            }
            else
            {
                // Sets a negative bar back to 0. The empty sound plays only if the handler's
                // source is idle, so repeated presses don't stack it.
                gameHandler.fillAmountValue = 0;
                if (!gameHandler.audio_.isPlaying)
                {
                    gameHandler.audio_.PlayOneShot(gameHandler.emptyHatchery);
                }
            }
        }
        
    }

    /// <summary>
    /// Returns the first non-null house whose capacity is greater than its hen count, or -1. With
    /// capacities 10 and 20 and counts 10 and 5, it returns 1.
    /// </summary>
    private int AvailableHensLot()
    {
        for (int i = 0; i < gameHandler.house.Length; i++)
        {
            if (gameHandler.house[i] != null)
            {
                if (PriceHandler.IsPriceGreater(gameHandler.ReturnCapacity(i, "house"), gameHandler.numberOfHens[i]))
                {
                    return i;
                }
            }
        }
        return -1;
    }

    void ChickensSound()
    {
        if (GameHandler.numberOfActiveHens > 5)
        {
            // Plays only when the source is idle, so the flock clip isn't restarted every frame.
            if (!audio_.isPlaying)
            {
                audio_.PlayOneShot(chickensSounds);
            }
        }
        else
        {
            audio_.Pause();
        }
        
    }

   void StartGuide()
    {
        // The stage follows totalHens: below 50 shows guide1 and hides the buttons, 50 to 99 shows
        // guide2, and 100 or more shows guide3 for five seconds, restores the buttons and saves
        // the guide as done.
        if (PlayerPrefs.GetInt("GuideNumber", 0) == 0)
        {
            if (int.Parse(gameHandler.totalHens) < 50)
            {
                buttons.SetActive(false);
                guide1.SetActive(true);
            }
            else if (int.Parse(gameHandler.totalHens) < 100)
            {
                guide1.SetActive(false);
                guide2.SetActive(true);
            }
            else
            {
                guide2.SetActive(false);
                guide3.SetActive(true);
                // Invoke finds the method by name, so this string must match DisableGuid.
                Invoke("DisableGuid", 5);
                isStartGuideAvail = false;
                buttons.SetActive(true);
                PlayerPrefs.SetInt(gameObject.name, 1);
            }
        }
        
    }

    public void ShowLab()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.labUpgrades.gameObject.SetActive(true);
    }

    void DisableGuid()
    {
        guide3.SetActive(false);        
    }

}
