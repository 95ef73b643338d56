/*
 * Saves the current time in round-trip format under the leaving-time key when the application
 * quits, and on Start logs how long ago that was. BoostManager reads the same key to shorten its
 * cash-boost timer by the time spent away.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class testEvents : MonoBehaviour
{
    public DateTime rewardTime;
    public TimeSpan passedTime;

    private void Start()
    {

        AwayTime();
    }

    public void Test()
    {
    }

    private void Time_()
    {

    }
    private void OnApplicationQuit()
    {
        PlayerPrefs.SetString("LeavingTime ", DateTime.Now.ToString("O"));
    }
    private void AwayTime()
    {
        rewardTime = DateTime.ParseExact(PlayerPrefs.GetString("LeavingTime ", DateTime.Now.ToString("O")), "O", System.Globalization.CultureInfo.InvariantCulture);
        // The saved time lies in the past, so the span is negative and is negated before logging.
        // On a first run the default of now gives zero.
        passedTime = rewardTime - DateTime.Now;

        // The first log shows the hours, minutes and seconds parts of the span, and the second
        // shows the whole span in each unit.
        Debug.Log("Hour " + passedTime.Hours * -1 + " Mint " + passedTime.Minutes * -1 + " Sec " + passedTime.Seconds * -1);
        Debug.Log("Hour " + passedTime.TotalHours * -1 + " Mint " + passedTime.TotalMinutes * -1 + " Sec " + passedTime.TotalSeconds * -1);
    }
}
