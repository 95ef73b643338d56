using UnityEngine;

/// <summary>
/// Has no state or logic of its own.
/// </summary>
public class VehicleDepot : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }
}
