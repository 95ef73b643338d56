/*
 * Spawns agents on request. CreateHens instantiates m_agentPrefab at the spawn point and registers
 * it with the WaypointManager on the same object. Start must run first, because it sets both the
 * manager reference and the spawn point.
 */
using UnityEngine;

public class DroneSpawner : MonoBehaviour
{
    public GameObject m_agentPrefab;

    public int m_amountToSpawn;

    public float spawnInterval = 1.25f;

    protected WaypointManager m_waypointManager;

    protected int m_spawned;

    Transform m_spawnPoint;

    public bool m_infinite;

    // Start is called before the first frame update
    private void Start()
    {
        m_waypointManager = GetComponent<WaypointManager>();
        InitValues();
    }

    public void CreateHens()
    {
        m_waypointManager.AddEntity(Instantiate(m_agentPrefab, m_spawnPoint.position, m_spawnPoint.rotation));
    }

    private void InitValues()
    {
        // The first child marks the spawn position and rotation, so this object needs at least one
        // child.
        m_spawnPoint = transform.GetChild(0);
    }
}
