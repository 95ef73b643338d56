/*
 * Placed house object that announces itself once it has a parent. It waits frame by frame until a
 * parent exists, then uses Unity SendMessage to send HouseCreated to the parent and
 * ReSetHousePosition to the scene root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InitHouse : MonoBehaviour {

    GameHandler gameHandler;
    public float houseSpacing;
    public bool alertState;
    GameObject alertHolder;
    public float placing;
    AudioSource audio;

    private void OnEnable()
    {
        gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        // Adds its AudioSource on the first enable only.
        if (audio == null)
        {
            audio = this.gameObject.AddComponent<AudioSource>();
        }
         

    }

    // Use this for initialization
    void Start () {
        StartCoroutine("IsParentAvail");
    }

    IEnumerator IsParentAvail()
    {
        yield return new WaitForEndOfFrame();
        // The house may exist before it is attached, so the loop polls at the end of each frame
        // until the parent is set.
        while (this.gameObject.transform.parent == null)
        {
            yield return new WaitForEndOfFrame();
        }

        // By default SendMessage reports an error if no component on the target has a method with
        // that name.
        this.transform.parent.gameObject.SendMessage("HouseCreated", this);
        this.transform.root.gameObject.SendMessage("ReSetHousePosition");
    }
	
	// Update is called once per frame
	void Update () {
		
	}


    void AdjustWaypoint()
    {
    }

    void CreateAlert()
    {
       
    }
}
