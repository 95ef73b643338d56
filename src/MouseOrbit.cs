/*
 * While the left mouse button is held, moves the object over the X–Z plane by the mouse axis
 * deltas, scaled by xSpeed and ySpeed, and keeps its height.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour
{
    public Transform target;
    public float distance = 15.0f;
    public float xSpeed = 4.0f;
    public float ySpeed = 1.0f;
    public float y = 2.0f;

    public float x=0;
    private bool isMouseDown=false;

    public GameObject panel;
     private bool isRotationActive=false;
    // Use this for initialization
    void Start()
    {
        isMouseDown = false;
        isRotationActive = false;

        x = transform.position.x;
        y = transform.position.z;

    }

    void LateUpdate()
    {
        {
            float deltaX = 0;
            float deltaY = 0;

            if (Input.GetMouseButton(0))
            {
                deltaX = Input.GetAxis("Mouse X") * xSpeed;
                deltaY = Input.GetAxis("Mouse Y") * ySpeed;

                // The first frame of a press adds nothing, so the object doesn't jump by the axis
                // value read on that frame.
                if (!isMouseDown)
                {
                    deltaX = 0;
                    deltaY = 0;
                }
                isMouseDown = true;

                // Start seeds x and y from position X and Z, where they are written back.
                y = y + deltaY;
                x = x + deltaX;
                transform.position = new Vector3(x, transform.position.y, y);

            }
            else
            {

                isMouseDown = false;
                isRotationActive = false;
            }
        }

      
    }



    /// <summary>
    /// Removes only one turn: -400 becomes -40, but -800 becomes -440.
    /// </summary>
    float ClampAngle(float angle)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return angle;
    }


    /// <summary>
    /// The flag stays set until the mouse button is released in LateUpdate.
    /// </summary>
    public void StartRotation()
    {
        isRotationActive = true;

    }

}
