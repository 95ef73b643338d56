using UnityEngine;

public class DroneManager : MonoBehaviour
{
    public GameObject[] dronepaths;

    // Start is called before the first frame update
    private void Start()
    {
        // The first drone comes 2 seconds after start, then one every 40 seconds. Every path needs
        // a DroneSpawner.
        InvokeRepeating("CreateDrone", 2.0f, 40.0f);
    }

    private void CreateDrone()
    {
        // The integer Random.Range excludes the upper bound, so every path index can be picked.
        int index = Random.Range(0, dronepaths.Length);
        dronepaths[index].gameObject.GetComponent<DroneSpawner>().CreateHens();
    }
}
