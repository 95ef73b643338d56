/*
 * Acts as a popup: on each enable it finds the Game Handler once and calls PopUpManager with
 * itself and true; Close plays a click and calls it with false.
 */
using UnityEngine;

public class GrainSilo : MonoBehaviour
{
    GameHandler gameHandler;
    private void OnEnable()
    {
        if (gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }

        gameHandler.PopUpManager(gameObject, true);
    }

    public void Close()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.PopUpManager(gameObject, false);
    }

}
