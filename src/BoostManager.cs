/*
 * Runs the purchasable boosts, each paid for in golden eggs taken from GameHandler: a timed
 * hatchery boost, a cash boost lasting hours, and WARP time skips. The cash boost's countdown is
 * stored in PlayerPrefs under "BoostCashBonus" (2 means active) and the seconds key. When the
 * object wakes, it resumes an active boost, subtracts the time elapsed since the stored leaving
 * time, and ticks once per second through TimeManager until it reaches zero. A rewarded-video
 * action also grants golden eggs. boostCost is indexed as 0 hatchery, 1 cash, 2 one-hour WARP, 3
 * eight-hour WARP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityStandardAssets.ImageEffects;

public class BoostManager : MonoBehaviour
{
    public Text hatcheryTime;
    public Text hatcheryBonusText;
    public Text boosTimeText;
    public GameObject hatcheryBar;
    public GameObject boostPopUp;
    public GameObject multiplayPopUp;
    public GameObject cashBoostCost;
    
    public int[] boostCost;
    public Button[] boostButton;

    public int goldenEggOnAds;
    public float hatcheryBonusTime;
    public int hatcheryBonusCost;
    public int Cash2xBonusCost;
    public int WARP1BonusCost;
    public int WARP8BonusCost;
    /// <summary>
    /// Seconds left on the cash boost, saved to PlayerPrefs on every tick so a restart can resume
    /// it.
    /// </summary>
    int timeInSec;
    public int cashBoostTime;
    int hour;
    int mint;
    int sec;
    /// <summary>
    /// Interval used by the cash boost countdown. Every later start must go through CashBoost so
    /// that only one repeating timer runs.
    /// </summary>
    public bool check;

    public DateTime rewardTime;
    public TimeSpan passedTime;

    public bool cashBoostState;
    public GameObject cashBoostPopup;

    public Twirl camera_;
    GameHandler gameHandler;

    private void Awake()
    {
        if(gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }
        InitValues();
    }

    void Update()
    {
    }

    private void OnApplicationQuit()
    {
    }

    void ActiveBoostCash()
    {
        // The default of 1 means that a boost which was never bought stays inactive.
        if (PlayerPrefs.GetInt("BoostCashBonus", 1) == 2)
        {
            cashBoostState = true;
            cashBoostPopup.SetActive(true);
            cashBoostCost.SetActive(false);
            // Away time has to be subtracted before the countdown restarts, so the time spent
            // outside the game also counts down.
            AwayTime();
            InvokeRepeating("TimeManager", 0, 1);
        }
    }

    private void InitValues()
    {
        timeInSec = PlayerPrefs.GetInt("timeInSec ", 0);

        ActiveBoostCash();
        hatcheryBonusText.text = hatcheryBonusCost.ToString();
    }

    // Start is called before the first frame update
    void Start()
    {
       
    }
    
    public void InfiniteHatcheryButton()
    {
        // The purchase is allowed only while hatcheryBonusTime is at least 30 and no countdown runs
        // (the bar is hidden during one).
        if(hatcheryBonusTime >= 30 && hatcheryBar.activeSelf)
        {
            StartCoroutine(InfiniteHatchery());
            gameHandler.goldEggs -= boostCost[0];
            gameHandler.PopUpManager(boostPopUp, false);
        }
    }

    IEnumerator InfiniteHatchery()
    {

        // The original duration is saved so that it can be restored for the next purchase after
        // the countdown ends.
        float time = hatcheryBonusTime;
        hatcheryBar.SetActive(false);
        hatcheryTime.transform.parent.gameObject.SetActive(true);

        while (hatcheryBonusTime >= 0)
        {
            hatcheryBonusTime = hatcheryBonusTime - Time.deltaTime;
            // The hatchery fill is forced to full on every frame for as long as the countdown
            // runs.
            gameHandler.fillAmountValue = 1f;
            hatcheryTime.text = hatcheryBonusTime.ToString("00");
            yield return new WaitForEndOfFrame();
        }
        // The duration is restored and the bar shown again, which makes the boost purchasable once
        // more.
        hatcheryBonusTime = time;
        hatcheryBar.SetActive(true);
        hatcheryTime.transform.parent.gameObject.SetActive(false);
    }

    IEnumerator CameraEffect()
    {

        // The twirl angle grows by about 10 degrees per frame from its current value until it
        // passes 360, and is then reset to 0.
        float startingPoint = camera_.angle;

        while (startingPoint <= 360)
        {
            startingPoint += Time.deltaTime + 10;
            camera_.angle = startingPoint;
            yield return new WaitForEndOfFrame();
        }
        camera_.angle = 0;
    }

    public void WARP_Time(int _time)
    {
        // Only 60 and 480 carry a cost. Any other value still triggers the warp and the effect
        // without spending eggs.
        if(_time == 60)
        {
            gameHandler.goldEggs -= boostCost[2];
        }
        else if(_time == 480)
        {
            gameHandler.goldEggs -= boostCost[3];
        }

        StartCoroutine(CameraEffect());
        gameHandler.WARPBonus(_time);
        gameHandler.PopUpManager(boostPopUp, false);
    }

    public void Close()
    {
       
    }

    /// <summary>
    /// Called once per second. For example, with 3726 left it decrements to 3725, which gives 1
    /// hour, a remainder of 125, then 2 minutes and 5 seconds, so the text reads "1 : 2 : 5".
    /// </summary>
    void TimeManager()
    {
        if (timeInSec <= 0)
        {
            boosTimeText.text = "Watch Video";

            PlayerPrefs.SetInt("BoostCashBonus", 1);
            cashBoostState = false;

            cashBoostCost.SetActive(true);
            // CancelInvoke with no arguments stops every invoke scheduled on this component, and
            // the countdown is the only one.
            CancelInvoke();
            return;
        }

        cashBoostState = true;
        timeInSec--;
        hour = timeInSec / 3600;
        int remindSec = timeInSec % 3600;
        mint = remindSec / 60;
        sec = remindSec % 60;
        boosTimeText.text = hour.ToString() + " : " + mint.ToString() + " : " + sec.ToString();

        PlayerPrefs.SetInt("timeInSec ", timeInSec);
    }

    void AwayTime()
    {
        // The leaving time is read in round-trip "O" format and defaults to now, so on a first run
        // nothing elapses.
        rewardTime = DateTime.ParseExact(PlayerPrefs.GetString("LeavingTime ", DateTime.Now.ToString("O")), "O", System.Globalization.CultureInfo.InvariantCulture);
        passedTime = rewardTime - DateTime.Now;
        // The stored time is in the past, so the difference is negative and its absolute value is
        // used. For example, leaving 90 seconds ago takes 90 seconds off the timer, and the timer
        // can fall below zero, which TimeManager treats as expired.
        timeInSec -= Math.Abs((int)(passedTime.TotalSeconds));
    }

    public void CashBoost()
    {
        if (!cashBoostState)
        {
            //If Cash bostter isn't active
            cashBoostState = true;
            cashBoostPopup.SetActive(true);

            // Hours are converted to seconds, so a cashBoostTime of 2 gives 7200.
            timeInSec = cashBoostTime * 60 * 60;
            PlayerPrefs.SetInt("BoostCashBonus", 2);
            InvokeRepeating("TimeManager", 0, 1);
            gameHandler.goldEggs -= boostCost[1];
            gameHandler.PopUpManager(boostPopUp, false);
        }

    }

    void SetTimer()
    {
        hour = cashBoostTime;
        mint = 0;
        sec = 0;
    }

    public void GetGolderEggs()
    {
        ShowVideoAds();
        gameHandler.goldEggs += goldenEggOnAds;
        // The egg count is written to PlayerPrefs directly, adding to the stored value or to 10 if
        // none is stored, as well as to the in-memory GameHandler total.
        PlayerPrefs.SetInt("GoldenEggs", PlayerPrefs.GetInt("GoldenEggs", 10) + goldenEggOnAds);
        gameHandler.PopUpManager(boostPopUp, false);
    }

    public void ShowVideoAds()
    {
        //AdMob
        GameObject admob_ = GameObject.FindGameObjectWithTag("admob");
        if (admob_ != null)
        {
            admob_.SendMessage("ShowVideoAdsAchievement");
        }
    }
}
