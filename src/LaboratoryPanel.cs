/*
 * Laboratory popup that holds the research configuration in lab and shows tier thresholds. Each
 * TierValue text's GameObject name is the number of research purchases its tier needs.
 * UpgradeTierValue writes how many purchases remain, then asks every LabUpgrades row gathered in
 * Start to re-check its lock. LabUpgrades rows call UpgradeTierValue after each purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LaboratoryPanel : MonoBehaviour
{

    [System.Serializable]
    public struct labUpgrades
    {
        public string upgradeTitle;
        public string upgradeDetail;
        public float mulipulFactor;
        public string[] price;
        public string playPref;
        public Sprite image;
    }

    [Header("upgrade struct")]
    public labUpgrades[] lab;

    public string[] upgradeTitle;
    public string[] upgradeDetail;

    public string[] prices;


    public Text[] TierValue;

    LabUpgrades[] labupgrades_;

    public GameObject[] researchLab;
    public Transform lapPos;
    public int[] labUpgradeVale;
    public GameObject labHolder;
    public Animation animation;

    GameHandler gameHandler;

    public bool isUpgrade;

    void OnEnable()
    {
        if (gameHandler == null)
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        gameHandler.PopUpManager(this.gameObject, true);
    }

    void Start()
    {
        // Only active children are found, since GetComponentsInChildren skips inactive ones by
        // default.
        labupgrades_ = this.gameObject.GetComponentsInChildren<LabUpgrades>();
        UpgradeTierValue();

    }

    public void UpgradeTierValue()
    {
        for (int i = 0; i < TierValue.Length; i++)
        {
            if (int.Parse(TierValue[i].gameObject.name) - PlayerPrefs.GetInt("ResearchUpgraded", 0) >= 0)
            {
                // Example: a name of 10 with 4 purchases shows "6 To Unlock"; once purchases pass
                // the threshold the text stays at 0.
                TierValue[i].text = (int.Parse(TierValue[i].gameObject.name) - PlayerPrefs.GetInt("ResearchUpgraded", 0)).ToString() + " To Unlock";
            }
            else
                TierValue[i].text = "0 To Unlock";
        }
       
        // Before Start the rows are not yet gathered, so only the texts are updated.
        if(labupgrades_!= null)
        {
            for (int i = 0; i < labupgrades_.Length; i++)
            {
                labupgrades_[i].IsTierUnlocked();
            }
        }
    }

    public void Close()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.PopUpManager(this.gameObject, false);
    }

    public void ResetUpgrades()
    {
        for (int i = 0; i < lab.Length; i++)
        {
            // Only the per-row level keys are zeroed; ResearchUpgraded and the playPref floats
            // keep their values.
            PlayerPrefs.SetInt(lab[i].upgradeTitle, 0);
        }
    }
}
