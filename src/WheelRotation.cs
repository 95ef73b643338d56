using UnityEngine;

public class WheelRotation : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
    }

    // Update is called once per frame
    void Update() {

        // Spins against the vehicle speed. The root object must carry VehicleTransformation.
        transform.Rotate(Vector3.right * Time.deltaTime * (transform.root.GetComponent<VehicleTransformation>().speed * -1));
    }
}
