/*
 * A tappable drone. A tap plays the hit sound, sets the WaypointAgent speed to 40 and drops a cash
 * box. Start caches the GameHandler and AudioSource, which the tap handler needs. Dronehunt is
 * another drop path that activates the second child and hands it to physics.
 */
using UnityEngine;

public class DroneHunt : MonoBehaviour
{
    GameHandler gameHandler;
    Transform direction;
    string reward;
    public GameObject obj,cashBox;
    public AudioClip engineSound, dorneHit;
    AudioSource audio;
    
    // Start is called before the first frame update
    void Start()
    {
        // The AudioSource is fetched only inside this check, so both references are filled
        // together on the first Start.
        if (gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
            audio = gameObject.GetComponent<AudioSource>();
        }        
    }

    void OnMouseDown()
    {        
        audio.PlayOneShot(dorneHit);
        gameObject.GetComponent<WaypointAgent>().Speed = 40;
        ReleaseBox();        
    }

    void DestoryDrone()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter()
    {
    }

    void ReleaseBox()
    {
        // Turning off the collider stops further taps on the drone, so only one box is dropped.
        gameObject.GetComponent<BoxCollider>().enabled = false;
        // Instantiating under this transform places the box at the drone's position. Detaching it
        // afterwards stops it from following the drone, and the added Rigidbody lets it fall.
        GameObject obj = Instantiate(cashBox, transform);        
        obj.AddComponent<Rigidbody>();
        obj.transform.parent = null;
    }

    void Dronehunt()
    {
            gameObject.GetComponent<BoxCollider>().enabled = false;
            // Needs at least two children; child 1 must carry a Rigidbody, which is switched from
            // kinematic to gravity-driven.
            gameObject.transform.GetChild(1).gameObject.SetActive(true);
            gameObject.transform.GetChild(1).GetComponent<Rigidbody>().useGravity = true;
            gameObject.transform.GetChild(1).GetComponent<Rigidbody>().isKinematic = false;
    }
}
