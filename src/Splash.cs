/*
 * Waits about one second of frame time in a coroutine started from Start, then loads the gameplay
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Started by name, so the 0 becomes time_, the elapsed counter.
        StartCoroutine("DelayAds_", 0f);        
    }

    IEnumerator DelayAds_(float time_)
    {
        while(time_ < 1f)
        {
            time_ += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        SceneManager.LoadScene("gameplay");
    }
}
