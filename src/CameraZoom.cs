/*
 * Drives an orthographic camera from touch input: one finger pans, two fingers pinch-zoom, and a
 * short tap forwards "On_MouseUp" to whichever object was last reported through
 * ReceiveClickedObject or ReceiveBackgroundClick. Start records the starting size and position,
 * and every other step uses them as limits. After any frame with a drag or pinch, Update clamps
 * the position so the view can stray from the start only as far as the current zoom allows.
 * ResetCamera animates back to the start, and zoom-state messages are sent to this object when a
 * pinch or reset begins and ends.
 */
using System.Collections;
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
    /// <summary>
    /// Screen-space area above the bar's lower-left anchor; a tap that ends inside it is not
    /// forwarded. When zoom is disabled it stays a zero-size rect.
    /// </summary>
    private Rect bottomBar;
    private Camera cam;
    private float maxSize;
    private Vector3 startPos; 
    /// <summary>
    /// Reset to false at the top of every Update, so the clamp at the end runs only on frames that
    /// actually panned or pinched.
    /// </summary>
    private bool movement;
    private bool ZoomDisable;
    public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.
    public float minOrthoSize = 300;
    /// <summary>
    /// Cleared by any real drag or by a second finger, so lifting fingers after a pan or pinch is
    /// not mistaken for a tap.
    /// </summary>
    private bool single = true;
    GameObject clickedObject;

    public void ReceiveClickedObject(GameObject gO)
    {
        clickedObject = gO;
    }

    void DisbleZoom()
    {
        ZoomDisable = true;
    }
    public void ReceiveBackgroundClick(GameObject gO)
    {
        clickedObject = gO;
    }
    void Start()
    {
        bottomBar = new Rect(0, 0, 0, 0);
        cam = gameObject.GetComponent<Camera>();
        // The starting size is the widest zoom allowed: pinching clamps to it, and reset returns
        // to it.
        maxSize = cam.orthographicSize;
        startPos = gameObject.transform.position;

        if (ZoomDisable == false)
        {
            GameObject bottombar_ = GameObject.Find("Interface_bar_regular_silhouette");
            bottombar_ = bottombar_.transform.Find("Bar").gameObject;

            // The rect starts at the anchor and is a full screen wide and tall, so it covers
            // everything above and to the right of that point.
            bottomBar = new Rect(bottombar_.GetComponent<RectTransform>().anchorMin.x * Screen.width,
                        bottombar_.GetComponent<RectTransform>().anchorMin.y * Screen.height,
                        Screen.width, Screen.height);
        }
    }
    public void ResetCamera()
    {
        // Stopping any running reset first keeps two animations from fighting over size and
        // position.
        StopCoroutine("ResetCameraPosAndZoom");
        StartCoroutine("ResetCameraPosAndZoom");
    }

    public IEnumerator ResetCameraPosAndZoom()
    {
        // time runs from -1 to 0, so time*time falls from 1 to 0 and eases from the current values
        // to the start. With a step of deltaTime*2 this takes about half a second. For example, if
        // diff is 200 then at time -0.5 the size is maxSize + 0.25*200 = maxSize + 50.
        float time = -1;
        float diff = cam.orthographicSize - maxSize;
        Vector3 diffPos = gameObject.transform.position - startPos;
        while (time < 0)
        {
            cam.orthographicSize = maxSize + time * time * diff;
            gameObject.transform.position = startPos + time * time * diffPos;
            gameObject.SendMessage("orthographicssize_zoom");
            yield return null;
            time += Time.deltaTime * 2;
        }

        // Snaps to the exact start values, because the loop stops at the first time >= 0 rather
        // than at 0.
        cam.orthographicSize = maxSize;
        gameObject.transform.position = startPos;
        gameObject.SendMessage("Orthographicssize_Zoom_Disable");
    }

    // Update is called once per frame
    void Update()
    {
        movement = false;
        if (Input.touchCount == 1)
        {   
            Touch touch = Input.GetTouch(0);
            switch (touch.phase) {
                case TouchPhase.Began:
                    single = true;
                    movement = false;
                    break;
                case TouchPhase.Moved:
                    // The 5-pixel threshold lets small jitter still count as a tap. The camera
                    // moves against the finger by the raw pixel delta.
                    if (touch.deltaPosition.magnitude > 5 && ZoomDisable == false)
                    {
                        single = false;
                        movement = true;
                        gameObject.transform.position -= new Vector3(touch.deltaPosition.x, touch.deltaPosition.y);
                    }
                    break;
                case TouchPhase.Ended:
                    // clickedObject is cleared after every touch end, so each tap needs a fresh
                    // report from a clicked object.
                    if (!bottomBar.Contains(touch.position) && single && clickedObject != null)
                    {
                        clickedObject.SendMessage("On_MouseUp");
                    }
                    clickedObject = null;
                    break;
                case TouchPhase.Canceled:
                    break;
            }
        } 
        else if (Input.touchCount == 2)
        {
            single = false;
            movement = true;
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);
            if(Input.GetTouch(1).phase == TouchPhase.Began && ZoomDisable == false)
            {
                gameObject.SendMessage("orthographicssize_zoom");
            }
            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
            // Positive when the fingers move closer together. For example, a previous distance of
            // 300 and a current one of 250 give 50, which at speed 0.5 adds 25 to the size and
            // zooms out.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

           
            if (cam.orthographic && ZoomDisable == false)
            {
                // Change the orthographic size based on the change in distance between the touches.
                cam.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
                // Keep the orthographic size between the minimum and the starting size.
                cam.orthographicSize = Mathf.Min(Mathf.Max(cam.orthographicSize, minOrthoSize), maxSize);
            }
         
            // The zoom-end message is sent when either finger lifts or is cancelled.
            if (Input.GetTouch(1).phase == TouchPhase.Ended || Input.GetTouch(1).phase == TouchPhase.Canceled)
            {
                gameObject.SendMessage("Orthographicssize_Zoom_Disable");
            }

            if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                gameObject.SendMessage("Orthographicssize_Zoom_Disable");
            }
        }

        if (movement && ZoomDisable == false)
        {
            float currSize = cam.orthographicSize;
            // scale is 0 at the widest zoom, which pins the camera to startPos, and grows as the
            // view zooms in. For example, maxSize 600 and size 300 give 0.5.
            float scale = (maxSize - currSize) / maxSize;
            Vector3 diff = gameObject.transform.position - startPos;
            float width = Mathf.Abs(startPos.x);
            float height = Mathf.Abs(startPos.y);
            Vector3 newpos = new Vector3(startPos.x - scale * 100, startPos.y, startPos.z);
            // Only logs a candidate position; the position actually applied is computed on the
            // next line.
            Debug.Log(newpos + new Vector3(Mathf.Max(Mathf.Min(diff.x, scale* width), -scale * width), Mathf.Max(Mathf.Min(diff.y, scale * height), -scale * height), 0));
            // x is kept within ±(scale*|startPos.x| - scale*100) of the start, and y within
            // ±scale*|startPos.y|. With scale 0.5 and startPos.x 400, the x offset is held to
            // ±150.
            gameObject.transform.position = startPos + new Vector3(Mathf.Max(Mathf.Min(diff.x, scale* width - scale * 100), -(scale * width) + scale * 100), Mathf.Max(Mathf.Min(diff.y, scale * height), -scale * height), 0);
        }
    }
}
