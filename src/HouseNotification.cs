/*
 * Opens a house notification through GameHandler's popup gate and closes it with a click sound.
 */
using UnityEngine;

public class HouseNotification : MonoBehaviour
{
    private GameHandler gameHandler;
    private void OnEnable()
    {
        if(gameHandler == null)
        {
            // Looked up by name once, on first enable.
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }
        gameHandler.PopUpManager(gameObject,true);
    }
    public void OKButton()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.PopUpManager(gameObject,false);

    }
}
