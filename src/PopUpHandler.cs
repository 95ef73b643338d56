/*
 * Keeps a list of notification entries, each a clone of the notification_ template placed under
 * the template's parent, with an icon from notificationImages chosen by type. AddNewNotification
 * adds an entry unless one of the same type already exists, and isRepeat skips that check. A press
 * on the notification itself or a click on its reference object opens the popup at popUps_[type],
 * destroys the reference object and the clone, and drops the entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopUpHandler : MonoBehaviour
{
    public GameObject notification_;

    List<NotificationsBonus> notificationsList;
    public Sprite[] notificationImages;

    public GameObject [] popUps_;    

    GameHandler gameHandler;
    private void Start()
    {
        // AddNewNotification and both click handlers use this list, so they rely on Start having
        // already run.
        notificationsList = new List<NotificationsBonus>();
        if(gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }
    }

    public void AddNewNotification(string title, GameObject refferenceObj = null, int type_ = 4, float duration = -1, bool isRepeat = false)
    {
        if(!notificationsList.Exists(x => x.type == type_) || isRepeat == true)
        {
            notificationsList.Add(CreateNewNotification(title , refferenceObj, type_ , duration));        
        }
    }

    NotificationsBonus CreateNewNotification(string title_, GameObject refferenceObj , int type_ , float duration)
    {
        NotificationsBonus noti_ = new NotificationsBonus();
        noti_._root = Instantiate(notification_);
        noti_._root.SetActive(true);
        noti_._root.transform.parent = notification_.transform.parent;
        noti_._root.transform.localScale = new Vector3(1, 1, 1);
        // Expects the template's first child to hold the frame Image and that Image's first child
        // to hold the icon Image; type_ must be a valid index into notificationImages.
        noti_._image = noti_._root.transform.GetChild(0).GetComponent<Image>();
        noti_.type = type_;
        noti_._image.gameObject.transform.GetChild(0).GetComponent<Image>().sprite = notificationImages[type_];
        noti_.duration = duration;
        noti_.title = title_;
        noti_.refferenceObj = refferenceObj;
        return noti_;
    }

    public void NotificationButtonPressed(GameObject obj)
    {        
        int _i = notificationsList.FindIndex(x => x._root == obj);
        popUps_[notificationsList[_i].type].SetActive(true);
        if(notificationsList[_i].refferenceObj != null)
        {
            Destroy(notificationsList[_i].refferenceObj);
        }
        notificationsList.RemoveAt(_i);
        Destroy(obj);
    }

    public void NotificationOnClick(GameObject obj)
    {
        int _i = notificationsList.FindIndex(x => x.refferenceObj == obj);
        popUps_[notificationsList[_i].type].SetActive(true);
        if (notificationsList[_i].refferenceObj != null)
        {
            Destroy(notificationsList[_i].refferenceObj);
        }
        Destroy(notificationsList[_i]._root);
        notificationsList.RemoveAt(_i);
    }
    public struct NotificationsBonus
    {
        public GameObject _root;
        public string title;
        public Image _image;
        public int type;
        public float duration;
        public GameObject refferenceObj;
    }
}
