/*
 * Gates ads, CB and the Splash component behind a stored consent flag. Until the "ConsentPopUp"
 * preference is 1 the popup stays up; once it is set, every enable switches those on and hides the
 * popup. Accepting saves the flag and reruns the check, so the popup closes at once and is skipped
 * on later runs.
 */
using UnityEngine;

public class ConscentPopup : MonoBehaviour
{
    public GameObject ads, CB;

    public Splash camera_;

    void OnEnable()
    {
        InitPopup();
    }

    private void InitPopup()
    {
        
        if (PlayerPrefs.GetInt("ConsentPopUp",0) == 1)
        {
            ads.SetActive(true);
            CB.SetActive(true);
            camera_.enabled = true;
            gameObject.SetActive(false);
        }
    }

    public void ConscentAccept()
    {
        PlayerPrefs.SetInt("ConsentPopUp",1);
        InitPopup();
    }

    public void PrivacyPolicy()
    {
        Application.OpenURL("https://privacy.example/privacy-policy.html");
    }
}
