/*
 * Settings menu with a sound toggle and external links. Awake applies the saved sound state, then
 * deactivates the object so the menu starts hidden; each later enable registers with PopUpManager.
 * The sound state is the PlayerPrefs int "Music", where 1 means on and is the default, applied as
 * the global AudioListener.volume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MainMenu : MonoBehaviour
{

    GameHandler gameHandler;
    public Image soundImage;
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;

    void Awake()
    {
        InitSound();
        // InitSound runs before hiding because it sets the global volume the rest of the game
        // uses, even while the menu stays closed.
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (gameHandler == null)
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        gameHandler.PopUpManager(this.gameObject, true);
    }

    public void MoreGame()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        // Opens an external store listing in the browser or store app.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");

    }

    public void Rate()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tinyhens");
        
    }



    public void Sound()
    {
        // Toggles and saves the setting. The click below plays after the change, so it is silent
        // when muting and heard when unmuting.
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            soundImage.sprite = soundOffSprite;
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("Music", 0);
        }
        else
        {
            soundImage.sprite = soundOnSprite;
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("Music", 1);
        }
        gameHandler.audio_.PlayOneShot(gameHandler.click);
    }

    void InitSound()
    {
        if (PlayerPrefs.GetInt("Music", 1) == 0)
        {
            soundImage.sprite = soundOffSprite;
            AudioListener.volume = 0;
        }
        else
        {
            soundImage.sprite = soundOnSprite;
            AudioListener.volume = 1;
        }
    }

  
    public void Close()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.PopUpManager(this.gameObject, false);
    }

    public void PrivacyPolicy()
    {
        // Opens the privacy policy page, with no click sound.
        Application.OpenURL("https://examplestudio.example/2018/11/privacy-policy.html");
    }
   
}
