using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its object along a waypoint path at Speed units a second and destroys it at the last node.
/// </summary>
public class WaypointAgent : MonoBehaviour
{
    public float Speed = 1f;
    List<WaypointNode> path;
    int nextNode;

    public void Follow(List<WaypointNode> nodes)
    {
        path = nodes;
        nextNode = 0;
    }

    void Update()
    {
        if (path == null)
        {
            return;
        }
        if (nextNode >= path.Count)
        {
            path = null;
            Destroy(gameObject);
            return;
        }
        Vector3 target = path[nextNode].transform.position;
        transform.position = Vector3.MoveTowards(transform.position, target, Speed * Time.deltaTime);
        if (transform.position == target)
        {
            nextNode++;
        }
    }
}
