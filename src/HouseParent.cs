/*
 * Calls Placement on each house placement so houses reset their positions.
 */
using UnityEngine;

public class HouseParent : MonoBehaviour
{
    public HousePlacements[] house;
    // Use this for initialization
    void Start () {
		
	}

    void ReSetHousePosition()
    {
        for (int i = 0; i < house.Length; i++)
        {
            house[i].Placement();
        }
    }
}
