/*
 * Mouse version of the camera control. A left drag that starts outside the bottom panel pans
 * within MIN to MAX, and a middle drag moves the camera along its forward axis. A drag can only
 * start in normelState, but release checks run in every state, so a drag under way keeps going
 * until the button is released.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{

    public float panSpeed = 4.0f;
    public float zoomSpeed = 4.0f;
    public float turnSpeed = 4.0f;
    public Vector3 MIN, MAX;
    private Vector3 mouseOrigin;
    private bool isPanning;
    private bool isRotating;
    private bool isZooming;

    public GameObject BottonPanelBase;
    public Rect BottonPanelRect;




   

    private void OnEnable()
    {
        gameObject.GetComponent<AudioSource>().enabled = true;
        BottonPanelRect = new Rect(BottonPanelBase.GetComponent<RectTransform>().anchorMin.x * Screen.width,
                                 BottonPanelBase.GetComponent<RectTransform>().anchorMin.y * Screen.height,
                                 (BottonPanelBase.GetComponent<RectTransform>().anchorMax.x - BottonPanelBase.GetComponent<RectTransform>().anchorMin.x) * Screen.width,
                                 (BottonPanelBase.GetComponent<RectTransform>().anchorMax.y - BottonPanelBase.GetComponent<RectTransform>().anchorMin.y) * Screen.height);
    }

    void Update()
    {
        if (GameHandler.gameState == GameHandler.gameStates.normelState)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A press on the panel returns from Update for that frame, so no pan starts.
                if (BottonPanelRect.Contains(Input.mousePosition))
                    return;
                else
                {
                    mouseOrigin = Input.mousePosition;
                    isPanning = true;
                }
            }
            if (Input.GetMouseButtonDown(2))
            {
                mouseOrigin = Input.mousePosition;
                isZooming = true;
            }
        }

        // Releasing a button ends its mode, whatever the game state.
        if (!Input.GetMouseButton(0)) isPanning = false;
        if (!Input.GetMouseButton(2)) isZooming = false;

        if (isPanning)
        {
            Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);
            Vector3 move = new Vector3(pos.x * (panSpeed * -1), pos.y * (panSpeed * -1), 0);
            transform.Translate(move, Space.Self);


        
            transform.position = new Vector3(
                                    Mathf.Clamp(transform.position.x, MIN.x, MAX.x),
                                    Mathf.Clamp(transform.position.y, MIN.y, MAX.y),
                                    Mathf.Clamp(transform.position.z, MIN.z, MAX.z)
                                 );
            // Resetting the origin makes each frame pan only by that frame's mouse movement.
            mouseOrigin = Input.mousePosition;



        }

        if (isZooming)
        {
            // The zoom origin is never reset, so the camera keeps moving each frame by the offset
            // from the press point. Holding 0.1 of the viewport above it moves 0.4 units per frame
            // at zoomSpeed 4.
            Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - mouseOrigin);
            Vector3 move = pos.y * zoomSpeed * transform.forward;
            transform.Translate(move, Space.World);
        }
    }




 

    
}
