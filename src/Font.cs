using UnityEngine;

/// <summary>
/// Holds only empty Start and Update methods, so it has no effect.
/// </summary>
public class Font : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
