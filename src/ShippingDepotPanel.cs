/*
 * Only holds inspector references: capacity and vehicle texts, a bar image, bus objects and
 * positions.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShippingDepotPanel : MonoBehaviour
{
    public Text depotCapacity;
    public Image barImage;
    public Text availableVehicle;
    public GameObject[] buses;
    public GameObject[] busholder;
    public Vector3[] posit;
}
