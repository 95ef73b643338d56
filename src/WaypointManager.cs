using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A path of waypoint nodes, in order; each entity added walks it from node to node.
/// </summary>
public class WaypointManager : MonoBehaviour
{
    public List<WaypointNode> waypointNodes = new List<WaypointNode>();

    public void AddEntity(GameObject entity)
    {
        entity.GetComponent<WaypointAgent>().Follow(waypointNodes);
    }
}
