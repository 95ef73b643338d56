/*
 * Guide popup that registers with PopUpManager when shown and unregisters when the OK button is
 * pressed.
 */
using UnityEngine;

public class LabGuide : MonoBehaviour
{

    GameHandler gameHandler;

    private void OnEnable()
    {
        if (gameHandler == null)
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        gameHandler.PopUpManager(this.gameObject, true);
    }

    public void OKButton()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.PopUpManager(this.gameObject, false);
    }

    private void OnDisable()
    {
        // Only the object named "Guide 2" also unregisters when it is disabled by other means.
        if (gameObject.name == "Guide 2")
        {
            gameHandler.PopUpManager(this.gameObject, false);
        }
    }
}
