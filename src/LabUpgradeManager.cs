/*
 * Holds inspector references for transport depot prefabs and a spawn position; Start does nothing.
 */
using UnityEngine;

public class LabUpgradeManager : MonoBehaviour
{
    public GameObject[] transportDepot;
    public Transform transportDepotPos;
    
    int upgradeLevel;
    GameObject transportDepotHolder;

    // Use this for initialization
    void Start()
    {

    }

  
}
