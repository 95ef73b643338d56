/*
 * Runs the egg popup, where the player browses egg tiers from eggDetails, sees the current,
 * earlier, discovered or locked egg, and upgrades to the browsed one. The PlayerPrefs keys "Egg
 * Level" and "DiscoveredEgg" are the shared state: they are read when the popup opens and at each
 * browse step, and written only by UpgradeEgg. OnEnable calls InitValues to show the saved egg,
 * and NextEgg then moves eggIndex one step at a time. Each redraw first hides every optional panel
 * with DisableAll, and EggPopupUpdate then turns back on the panels that the chosen case needs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Egg : MonoBehaviour
{
    public Image eggImage, eggImageCurrEggs, eggImagToEggs;
    public Text eggTitle, eggValue, eggvalueFrom_NextEggs, eggvalueTo_NextEggs, eggDiscription, discoveredEggText, undiscoveredEggText, currFV;
    public Text buttonReplacementText;
    public Button farmValueButton;
    public GameObject farmValue, unDiscoveredEgg;
    public Sprite[] eggDetail;
    public Image[] eggThumbs;
    public Sprite eggThumbGray;
    [System.Serializable]
    public struct EggDetails
    {
        public Sprite eggImage;
        public string eggTitle;
        public string eggValue;
        public string eggDiscription;
        public string eggDiscoverPrice;
        public string eggUpgradePrice;
    }
    public string[] farmValues;
    /// <summary>
    /// eggIndex is the egg being browsed, which can differ from the saved "Egg Level" until
    /// UpgradeEgg writes it.
    /// </summary>
    public int eggIndex, disEgg;
    public GameHandler gameHandler;
    string farmValue_;
    /// <summary>
    /// Indexed by egg level, so it must hold an entry for the saved level and for every thumbnail
    /// index up to "DiscoveredEgg".
    /// </summary>
    public EggDetails[] eggDetails;

    void Start()
    {

    }

    void OnEnable()
    {
        gameHandler.PopUpManager(gameObject, true);
        // Caches the farm value string each time the popup opens.
        farmValue_ = gameHandler.FarmValue();
        InitValues();
    }

   void InitValues()
    {
        Debug.Log(PlayerPrefs.GetInt("Egg Level", 0));
        // Browsing always restarts at the saved level, not at the last egg viewed.
        eggIndex = PlayerPrefs.GetInt("Egg Level", 0);
        currFV.text = PriceHandler.PriceConverter(gameHandler.FarmValue());
        // Clears the panels that the last browse left on.
        DisableAll();
        buttonReplacementText.text = "CURRENT EGG";
        buttonReplacementText.gameObject.SetActive(true);
        farmValue.SetActive(false);
        farmValueButton.gameObject.SetActive(false);
        InitEggThumbs(eggIndex);
        // A non-empty eggvalue selects the single-value layout, and the empty prices leave the
        // discovered price text blank.
        EggPopupUpdate(
                eggDetails[eggIndex].eggImage,
                eggDetails[eggIndex].eggImage,
                eggDetails[eggIndex].eggTitle,
                eggDetails[eggIndex].eggValue,
                eggDetails[eggIndex].eggDiscription,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty);

        eggvalueFrom_NextEggs.transform.parent.gameObject.SetActive(false);
        unDiscoveredEgg.SetActive(false);
    }

    void InitEggThumbs(int CurEggIndex_)
    {
        for (int i = 0; i < eggThumbs.Length; i++)
        {
            // For example, with DiscoveredEgg 2 and current egg 1, thumb 0 is dimmed to 0.75
            // alpha, thumbs 1 and 2 are opaque, and thumb 3 onward get the gray sprite with their
            // colour left unchanged.
            if (i <= PlayerPrefs.GetInt("DiscoveredEgg", 0))
            {
                eggThumbs[i].sprite = eggDetails[i].eggImage;
                if (i < CurEggIndex_)
                {
                    eggThumbs[i].color = new Vector4(1f, 1f, 1f, 0.75f);
                }
                else
                {
                    eggThumbs[i].color = new Vector4(1f, 1f, 1f, 1f);
                }
            }
            else
            {
                eggThumbs[i].sprite = eggThumbGray;
            }
        }
        eggImage.sprite = eggDetails[CurEggIndex_].eggImage;
    }

    void SetEggThumbs(int CurEggIndex_)
    {
        for (int i = 0; i < eggThumbs.Length; i++)
        {
            eggThumbs[i].color = new Vector4(1f, 1f, 1f, 0.75f);
        }
        // Unlike InitEggThumbs, this changes only alpha and ignores discovery, so the browsed
        // thumb is opaque and every other one is dimmed.
        eggThumbs[CurEggIndex_].color = new Vector4(1f, 1f, 1f, 1f);
    }

    public void NextEgg(int move) 
    {
        // The click sound plays even when the step is rejected at either end.
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        eggIndex += move;
        // The step is undone and nothing is redrawn, so with 5 eggs an index of 4 plus 1 gives 5,
        // which exceeds 4 and is set back to 4.
        if (eggIndex < 0)
        {
            eggIndex++;
            return;
        }
        if (eggIndex > eggDetails.Length - 1)
        {
            eggIndex--;
            return;
        }

        DisableAll();

        int curEgg = PlayerPrefs.GetInt("Egg Level", 0);
        if (curEgg == eggIndex)// same egg level
        {
            Debug.Log("Current Value " + eggDetails[eggIndex].eggValue);
            buttonReplacementText.gameObject.SetActive(true);
            buttonReplacementText.text = "CURRENT EGG";
            EggPopupUpdate(
                eggDetails[eggIndex].eggImage,
                eggDetails[curEgg].eggImage,
                eggDetails[eggIndex].eggTitle,
                eggDetails[eggIndex].eggValue,
                eggDetails[eggIndex].eggDiscription,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty
                );
        }
        else if (curEgg > eggIndex) // previous egg
        {
            buttonReplacementText.gameObject.SetActive(true);
            buttonReplacementText.text = "PREVIOUS EGG";
            EggPopupUpdate(
                eggDetails[eggIndex].eggImage,
                eggDetails[curEgg].eggImage,
                eggDetails[eggIndex].eggTitle,
                eggDetails[eggIndex].eggValue,
                eggDetails[eggIndex].eggDiscription,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty                
            );
        }
        else if (curEgg < eggIndex) // next egg
        {
            // check if it is discovered
            if (eggIndex > curEgg && eggIndex <= PlayerPrefs.GetInt("DiscoveredEgg", 0))
            {
                // An empty eggvalue picks the comparison layout, showing the current egg's value
                // next to this egg's value, with the upgrade price in the discovered panel.
                EggPopupUpdate(
                 eggDetails[eggIndex].eggImage,
                 eggDetails[curEgg].eggImage,
                 eggDetails[eggIndex].eggTitle,
                 string.Empty,
                 eggDetails[eggIndex].eggDiscription,
                 eggDetails[curEgg].eggValue,
                 eggDetails[eggIndex].eggValue,
                 string.Empty,
                 eggDetails[eggIndex].eggUpgradePrice // discovered value
             );
                discoveredEggText.transform.parent.gameObject.SetActive(true);
                // The button is enabled only when PriceHandler.IsPriceGreater reports the farm
                // value against this egg's upgrade price.
                farmValueButton.interactable = PriceHandler.IsPriceGreater(gameHandler.FarmValue(), eggDetails[eggIndex].eggUpgradePrice);
            }
            else if (PriceHandler.IsPriceGreater(gameHandler.FarmValue(), eggDetails[eggIndex].eggUpgradePrice))
            {
                EggPopupUpdate(
                    eggDetails[eggIndex].eggImage,
                    eggDetails[curEgg].eggImage,
                    eggDetails[eggIndex].eggTitle,
                    eggDetails[eggIndex].eggValue,
                    eggDetails[eggIndex].eggDiscription,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    eggDetails[eggIndex].eggUpgradePrice
                );
                discoveredEggText.transform.parent.gameObject.SetActive(true);
                farmValueButton.interactable = PriceHandler.IsPriceGreater(gameHandler.FarmValue(), eggDetails[eggIndex].eggUpgradePrice);
            }
            else
            {
                DisableAll();
                // A null image sends EggPopupUpdate down its locked path, which shows the gray
                // sprite and only the undiscovered price.
                EggPopupUpdate(
                         null,
                         null,
                         string.Empty,
                         string.Empty,
                         string.Empty,
                         string.Empty,
                         string.Empty,
                         eggDetails[eggIndex].eggUpgradePrice, // undiscovered value
                         string.Empty
                     );

                Debug.Log("Else");
            }
        }
        // Runs for every accepted step, including the locked case.
        SetEggThumbs(eggIndex);
    }
    /// <summary>
    /// A null image_ marks an undiscovered egg; an empty eggvalue switches to the comparison
    /// layout. The fromValue and toValue strings are written unformatted, unlike the prices.
    /// </summary>
    void EggPopupUpdate(Sprite image_,Sprite curr_image, string title, string eggvalue, string discription, string fromValue, string toValue, string undiscoveredEggvalue,string discoveredEggValue)
    {
        // The early return leaves the title, description and discovered price texts holding
        // whatever they last showed.
        if (image_ == null)
        {
            Debug.Log("null");
            eggImage.sprite = eggThumbGray;
            unDiscoveredEgg.SetActive(true);
            eggTitle.transform.parent.gameObject.SetActive(false);
            undiscoveredEggText.transform.parent.gameObject.SetActive(true);
            undiscoveredEggText.text = PriceHandler.PriceConverter(undiscoveredEggvalue);
            return;
        }
        Debug.Log("else");

        eggImage.sprite = image_;
        eggTitle.transform.parent.gameObject.SetActive(true);
        eggTitle.text = title;
        eggDiscription.text = discription;
        // The value is compared with string.Empty, so a null eggvalue would also select this
        // single-value layout.
        if (eggvalue != string.Empty)
        {
            eggValue.transform.parent.gameObject.SetActive(true);
            eggValue.text = PriceHandler.PriceConverter(eggvalue);
        }
        else
        {
            // The left image is the saved egg and the right image is the browsed egg.
            eggvalueFrom_NextEggs.transform.parent.gameObject.SetActive(true);
            eggvalueFrom_NextEggs.text = fromValue;
            eggvalueTo_NextEggs.text = toValue;
            eggImageCurrEggs.sprite = curr_image;
            eggImagToEggs.sprite = image_;

        }
        // Written on every non-null call, while its panel stays hidden unless NextEgg turns it on.
        discoveredEggText.text = PriceHandler.PriceConverter(discoveredEggValue);

    }

    /// <summary>
    /// Every redraw path calls this first, because EggPopupUpdate only ever enables panels and
    /// never hides the ones a previous case left on.
    /// </summary>
    void DisableAll()
    {
        buttonReplacementText.gameObject.SetActive(false);
        eggValue.transform.parent.gameObject.SetActive(false);
        eggvalueFrom_NextEggs.transform.parent.gameObject.SetActive(false);
        undiscoveredEggText.transform.parent.gameObject.SetActive(false);
        discoveredEggText.transform.parent.gameObject.SetActive(false);
        unDiscoveredEgg.SetActive(false);
    }

    public void UpgradeEgg()
    {
        // Both keys are set to the browsed index before the scene loads, so the reloaded gameplay
        // scene reads the new level.
        PlayerPrefs.SetInt("Egg Level", eggIndex);
        PlayerPrefs.SetInt("DiscoveredEgg", eggIndex);
        gameHandler.RestValues();
        SceneManager.LoadScene("gameplay");
    }

    /// <summary>
    /// Closing only plays the click and hands the popup back to PopUpManager, and browsing state is
    /// reset by InitValues on the next OnEnable.
    /// </summary>
    public void Close()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.PopUpManager(gameObject,false);
    }
   
}
