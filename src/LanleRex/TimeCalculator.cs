using UnityEngine;


namespace LanleRex
{
    /// <summary>
    /// Contains only an empty Start, so adding it to an object changes nothing.
    /// </summary>
    public class TimeCalculator: MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            
        }
    }
}
