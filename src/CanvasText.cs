/*
 * Slides the object straight up by 120 units at speed units per second from when Start runs. Lerp
 * clamps the fraction at 1, so it stops at the end point; at speed 1 the trip takes 120 seconds.
 */
using UnityEngine;

public class CanvasText : MonoBehaviour
{
    private Vector3 startMarker;
    private Vector3 endMarker;
    private float startTime;
    private float journeyLength;
    public float speed = 1f;

    void Start()
    {
        startMarker = gameObject.transform.position;
        endMarker = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 120f, gameObject.transform.position.z);
        startTime = Time.time;
        journeyLength = Vector3.Distance(gameObject.transform.position, endMarker);
    }

    void Update()
    {
        float distCovered = (Time.time - startTime) * speed;
        float fractionOfJourney = distCovered / journeyLength;
        transform.position = Vector3.Lerp(startMarker, endMarker, fractionOfJourney);
    }
}
