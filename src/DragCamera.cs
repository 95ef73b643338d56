/*
 * Drives the camera by touch. A drag outside the bottom panel pans the camera inside the MIN to
 * MAX box. A short tap outside the panel raycasts forward from the touch point and calls
 * Selectbuilding on any OnClick it hits. activateClickTime adds up over the touch's phases and
 * decides between tap and drag. OnEnable turns the panel's anchors into a pixel rectangle that
 * both checks use.
 */
using UnityEngine;

public class DragCamera : MonoBehaviour
{
    public float panSpeed = 4.0f;

    public Vector3 MIN, MAX;

    public GameObject Finger1;
    private Vector2 touchOrigin;

    private Vector2 lastTouchposition;

    public Rect BottonPanelRect;
    public GameObject BottonPanelBase;



 

    public float cancelClickTime;
    private float activateClickTime;

    private void OnEnable()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
        // Only the anchors are scaled by screen size. With anchorMin (0,0) and anchorMax (1,0.2)
        // on a 1080x1920 screen, the result is Rect(0,0,1080,384).
        BottonPanelRect = new Rect(BottonPanelBase.GetComponent<RectTransform>().anchorMin.x * Screen.width,
                                 BottonPanelBase.GetComponent<RectTransform>().anchorMin.y * Screen.height, 
                                 (BottonPanelBase.GetComponent<RectTransform>().anchorMax.x - BottonPanelBase.GetComponent<RectTransform>().anchorMin.x) * Screen.width,
                                 (BottonPanelBase.GetComponent<RectTransform>().anchorMax.y - BottonPanelBase.GetComponent<RectTransform>().anchorMin.y) * Screen.height);
    }
    void Start()
    {
        activateClickTime = 0;
    }

   


    void Update()
    {

        // Touch is ignored in any game state other than normelState.
        if (GameHandler.gameState == GameHandler.gameStates.normelState)
        {
            foreach (Touch touch in Input.touches)
            {

                if (touch.phase == TouchPhase.Began)
                {
                    touchOrigin = touch.position;
                }
                else if (touch.phase == TouchPhase.Stationary)
                {
                    // Time held in place counts too, so a long press never counts as a tap.
                    activateClickTime += Time.deltaTime;
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    activateClickTime += Time.deltaTime;

                    // A move of more than 2 pixels in one frame counts as a drag.
                    if ((Mathf.Abs(touch.deltaPosition.x) > 2) || (Mathf.Abs(touch.deltaPosition.y) > 2))
                    {
                        if (!BottonPanelRect.Contains(touch.position))
                        {

                            // Adding twice cancelClickTime puts the timer past the tap limit, so
                            // releasing after a drag never selects a building.
                            activateClickTime += cancelClickTime * 2;
                            // Only one-finger moves pan the camera.
                            if (Input.touchCount < 2)
                            {
                                DragCamera_(touch.position);
                            }
                        }
                    }


                    lastTouchposition = touch.deltaPosition;
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    if (activateClickTime < cancelClickTime)
                    {
                        if (!BottonPanelRect.Contains(touch.position))
                        {

                            if (GameHandler.gameState == GameHandler.gameStates.normelState)
                            {

                                Debug.Log("Tap Scuess");
                                // The ray starts from the touch that ended.
                                Vector3 mousePos = Camera.main.ScreenToWorldPoint(touch.position);
                                RaycastHit hit;

                                if (Physics.Raycast(mousePos, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity))
                                {
                                    Debug.DrawRay(mousePos, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);

                                    if (hit.transform.gameObject.GetComponent<OnClick>() != null)
                                    {
                                        hit.transform.gameObject.GetComponent<OnClick>().Selectbuilding();
                                    }
                                }
                            }
                        }
                    }

                    // The timer is shared by all touches, so each release resets it for the next
                    // one.
                    activateClickTime = 0;
                }
            }
        }
    }


    /// <summary>
    /// Pans by the screen offset from the last touch point, as a fraction of the viewport, in the
    /// opposite direction so the scene follows the finger. With a full-screen camera, 108 pixels on
    /// a 1080-wide screen is 0.1, which moves -0.4 local units at panSpeed 4. Each axis is then
    /// clamped, and storing the point makes the next call use only that frame's movement.
    /// </summary>
    private void DragCamera_(Vector2 touchposition)
    {
        Vector3 pos = Camera.main.ScreenToViewportPoint(touchposition - (touchOrigin));
        Vector3 move = new Vector3(pos.x * (panSpeed * -1), pos.y * (panSpeed * -1), 0);
        transform.Translate(move, Space.Self);



        transform.position = new Vector3(
                                Mathf.Clamp(transform.position.x, MIN.x, MAX.x),
                                Mathf.Clamp(transform.position.y, MIN.y, MAX.y),
                                Mathf.Clamp(transform.position.z, MIN.z, MAX.z)
                             );

        touchOrigin = touchposition;
    }




}
