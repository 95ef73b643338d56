/*
 * Links a package to the holder it sits under. On enabling it looks up the transport manager and
 * popup handler once, then posts a repeatable type-0 notification that references the parent
 * holder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Package : MonoBehaviour
{
    TransportManager transportManager;

    PopUpHandler popUpHandler;
    void OnEnable()
    {        
        if(transportManager == null)
        {
            transportManager = GameObject.Find("Transport Manager").GetComponent<TransportManager>();
        }
        if(popUpHandler == null)
        {
            popUpHandler = GameObject.FindWithTag("Canvas").GetComponent<PopUpHandler>();
        }

        InitNotification();
    }

    public IEnumerator AnimationEnd()
    {
        // The Animator is switched off first so it stops driving the transform; the position is
        // then copied from the holder-position entry whose index matches the parent holder.
        gameObject.GetComponent<Animator>().enabled = false;
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < transportManager.packageHolder.Length; i++)
        {
            if(transportManager.packageHolder[i] == this.gameObject.transform.parent.gameObject)
            {
                transform.position = transportManager.packageHolderPos[i].transform.position;
            }
        }
    }

    void InitNotification()
    {
        popUpHandler.AddNewNotification(gameObject.name, gameObject.transform.parent.gameObject, 0, -1, true);
    }
}
