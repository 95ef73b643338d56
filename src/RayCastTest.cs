using UnityEngine;

/// <summary>
/// Has no behaviour of its own; attaching it changes nothing.
/// </summary>
public class RayCastTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
