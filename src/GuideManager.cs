using UnityEngine;

/// <summary>
/// Polls every 0.1 s and advances a tutorial saved in GuideNumber, from 0 to 5, as totalHens passes
/// thresholds.
/// </summary>
public class GuideManager : MonoBehaviour
{

    public GameObject[] guides;
    GameHandler gameHandler;
    PopUpHandler popUpHandler;
	// Use this for initialization
	void Start ()
    {
        gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        popUpHandler = GameObject.Find("Canvas").GetComponent<PopUpHandler>();
        InvokeRepeating("Guide", 1, 0.1f);
	}
	
	void Guide()
    {
        // Step 0 shows guide 0 under 50 hens and guide 1 under 150, then moves to step 1.
        if (PlayerPrefs.GetInt("GuideNumber",0)==0)
        {
            if(int.Parse(gameHandler.totalHens) < 50)
            {
                guides[0].SetActive(true);
            }
            else if(int.Parse(gameHandler.totalHens) < 150)
            {
                guides[0].SetActive(false);
                guides[1].SetActive(true);
            }
            else
            {
                guides[1].SetActive(false);
                PlayerPrefs.SetInt("GuideNumber", 1);
            }


        }
        
        else if (PlayerPrefs.GetInt("GuideNumber", 0) == 1)
        {
            guides[2].SetActive(true);
            // Polling repeats, so Disable is queued on each tick; the first one cancels the rest.
            Invoke("Disable", 8);
        }
        else if (PlayerPrefs.GetInt("GuideNumber", 0) == 2)
        {
            // Step 2 queues its notification once, then moves on, so polling does not repeat it.
            popUpHandler.AddNewNotification("Keep Making Chickens", guides[3], 4, -1, false);
            PlayerPrefs.SetInt("GuideNumber", 3);



        }
        else if(PlayerPrefs.GetInt("GuideNumber", 0) == 3)
        {
            if (int.Parse(gameHandler.totalHens) > 180)
            {
                popUpHandler.AddNewNotification("KeepMakingChickens", guides[4], 5, -1, false);
                PlayerPrefs.SetInt("GuideNumber", 4);
            }


        }
        else if(PlayerPrefs.GetInt("GuideNumber", 0) == 4)
        {
          
            if (int.Parse(gameHandler.totalHens) > 250)
            {
                popUpHandler.AddNewNotification("Keep Making Chickens", guides[5], 5, -1, true);
                PlayerPrefs.SetInt("GuideNumber", 5);
            }
        }
        
    }
    void Disable()
    {
        // Cancels the pending Disable calls so the step is set back to 2 only once.
        CancelInvoke("Disable");
        guides[2].SetActive(false);
        PlayerPrefs.SetInt("GuideNumber",2);
    }
   
}
