/*
 * Logs its game object whenever it is enabled; DisableGameObject_ deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RunningChickenPopup : MonoBehaviour
{

    public Text runningChickenBonus;
    private void OnEnable()
    {
        Debug.Log("Object " + gameObject);
    }

    void DisableGameObject_()
    {
        gameObject.SetActive(false);
    }
}
