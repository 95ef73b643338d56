using UnityEngine;

/// <summary>
/// Logs mouse presses on its collider and does nothing else.
/// </summary>
public class OnMouseDownl : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    void OnMouseDown()
    {
        Debug.Log("Button Press");
    }
}
