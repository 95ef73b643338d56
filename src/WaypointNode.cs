/*
 * Keeps WaypointManager's node list in step with the scene while editing. A node deleted in the
 * editor outside Play mode removes its own entry from that list.
 */
using UnityEngine;

public class WaypointNode : MonoBehaviour
{
    public void OnDestroy()
    {
        // This runs only when edits are made in the editor, and never in a build or during play.
        if (Application.isEditor && !Application.isPlaying)
        {
            int index = FindObjectOfType<WaypointManager>().waypointNodes.FindIndex(x => x.transform.GetComponent<WaypointNode>().transform == transform);
            // FindIndex returns -1 when the node is not in the list, so the bounds check skips
            // removal in that case.
            if (index < FindObjectOfType<WaypointManager>().waypointNodes.Count && index >= 0)
            {
                FindObjectOfType<WaypointManager>().waypointNodes.RemoveAt(index);
            }
        }
    }
}
