/*
 * Keeps the static GameHandler.numberOfActiveHens count in step: it rises on each enable and falls
 * on destroy.
 */
using UnityEngine;

public class CountRunningHens : MonoBehaviour
{
    void OnEnable()
    {
        GameHandler.numberOfActiveHens++;
    }

    void OnDestroy()
    {
        GameHandler.numberOfActiveHens--;
    }
}
