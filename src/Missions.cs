using UnityEngine;

/// <summary>
/// Mission definitions set up in the inspector; no logic acts on them here.
/// </summary>
public class Missions : MonoBehaviour {

	[System.Serializable]
	public struct Mission
    {
        public string missionTitle;
        public string missionReward;
        public string missionValue;
        public string requiredPlayPref;
    }

    public Mission[] mission;



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
