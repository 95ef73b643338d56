/*
 * Drives a vehicle along negative z, easing toward Maxspeed. Once z falls below stopPoint.z it
 * drops one package copy, slows to a halt for waitingTime, then speeds up again and deactivates
 * itself at endingPosition.z. While enabled it marks TransportManager.isTransportVehicleActive.
 */
using UnityEngine;

public class VehicleTransformation : MonoBehaviour {
    public float Maxspeed;
    public float speed;
    public Vector3 stopPoint;
    public Vector3 endingPosition;

    public float waitingTime;

    public GameObject package_;

    private float timecalculate;
    private bool isMove = false;
    private TransportManager transportManager;

    private bool packageAvailable;

    // Start is called before the first frame update
    void Start() {
       

    }

    private void OnEnable() {

        if (transportManager == null) {
            transportManager = GameObject.Find("Transport Manager").GetComponent<TransportManager>();
        }

        // The flag is a single shared bool, so any vehicle's OnDisable clears it.
        transportManager.isTransportVehicleActive = true;

        if (package_ != null) {
            packageAvailable = true;
        }

        // TransportManager reuses the same instance, so the movement state is reset for each run.
        isMove =  false;

    }

    private void OnDestory() {
        Debug.Log("OnDestory");
    }

    private void OnDisable() {
        transportManager.isTransportVehicleActive = false;
    }

    // Update is called once per frame
    void Update() {
       

        // Moves toward lower z by speed units per second.
        transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z + (Time.deltaTime*speed)*-1);

        if (gameObject.transform.position.z <= endingPosition.z) {

            gameObject.SetActive(false);
        }
        else {
            // The vehicle accelerates before it reaches the stop point and again once the wait is
            // over.
            if (gameObject.transform.position.z >= stopPoint.z || isMove) {
                speed = Mathf.Lerp(speed,Maxspeed,Time.deltaTime );

            }
            else {

                if (packageAvailable) {

                    DropPackage();
                    packageAvailable = false;
                }
                // The lerp factor grows from 0 as the wait runs, so speed falls ever faster and
                // reaches 0 once timecalculate passes 1, because Mathf.Lerp clamps t.
                speed = Mathf.Lerp(speed, 0, timecalculate);
                timecalculate += Time.deltaTime;

                if (timecalculate > waitingTime) {
                    isMove = true;
                    timecalculate = 0;

                }
            }
        }
    }

    private void DropPackage() {

        GameObject package =  Instantiate(package_, transform.position, Quaternion.identity);

        // The package is recorded in the first empty holder slot; when all slots are full it is
        // spawned but not recorded.
        for (int i = 0; i < transportManager.packageHolder.Length; i++) {

            if (transportManager.packageHolder[i] == null) {
                transportManager.packageHolder[i] = package;
                return;
            }
        }

    }
}
