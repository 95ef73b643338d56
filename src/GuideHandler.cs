/*
 * Holds a guide state and a GameHandler reference, which no code in this class uses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GuideHandler : MonoBehaviour
{

    public enum GuideStateEnums
    {
        launchstate,
        henstrainer
    }

    public GuideStateEnums guideState;
    public GameHandler gameHandler_;


    // Use this for initialization
    void Start()
    {

    }
}
