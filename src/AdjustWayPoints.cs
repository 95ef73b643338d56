/*
 * Holds a waypoint number and, on Start, caches the GameHandler found on the scene object named
 * "Game Handler".
 */
using UnityEngine;
using UnityEngine.AI;

public class AdjustWayPoints : MonoBehaviour
{
    public int wayPointNumber;
    GameHandler gameHandler;

    private void Start()
    {
        gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
    }

    private void SignalToWayPoint(int houseNumner,Vector3 posit)
    {

    }
}
