/*
 * Prestige panel: each time it is enabled it shows the banked SoulEggs total and an earning bonus
 * equal to that total times 100 as a percent. Every frame it copies the fill bar and the pending
 * egg count from PrestigeManager. Close hides the panel, returns the game state to normal and
 * turns the blur off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Prestige : MonoBehaviour
{

    GameHandler gameHandler;
    public PrestigeManager prestigeManager;
    public Image fillBar;
    public Text currPrestigeEggs;
    public Text totalPrestigeEggs;
    public Text earningBonus;
    public string earningBonus_;

    void OnEnable()
    {
        if (gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }
        InitValues();
    }

    private void Start()
    {
    }

    void Update()
    {
        fillBar.fillAmount = prestigeManager.fillBarValue;
        currPrestigeEggs.text = prestigeManager.currPrestigeEggs_;
    }

    void InitValues()
    {
        totalPrestigeEggs.text = PlayerPrefs.GetFloat("SoulEggs", 0).ToString();
        // SoulEggs is stored as a float but passed as a string so priceMultiplier can scale it;
        // for example 3 gives "300".
        earningBonus_ = PriceHandler.priceMultiplier(PlayerPrefs.GetFloat("SoulEggs", 0).ToString(), 100);        
        earningBonus.text = "+" + earningBonus_ + "%";

    }

    /// <summary>
    /// Order matters: pending eggs are added to SoulEggs before CurrentPrestige is zeroed.
    /// Progress is then reset and the gameplay scene reloaded.
    /// </summary>
    public void PrestigeButton()
    {
        PlayerPrefs.SetFloat("SoulEggs", PlayerPrefs.GetFloat("SoulEggs", 0) + float.Parse(PlayerPrefs.GetString("CurrentPrestige", "0")));
        PlayerPrefs.SetString("CurrentPrestige", "0");
        PlayerPrefs.SetFloat("LastPrestigeLevel", 0);
        gameHandler.RestValues();
        SceneManager.LoadScene("gameplay");
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GameHandler.gameState = GameHandler.gameStates.normelState;
        gameHandler.BlurEffect(false);
    }
}
