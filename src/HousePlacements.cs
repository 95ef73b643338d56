/*
 * Positions a house slot along the z axis and watches how full it is. Awake records the starting
 * z. Placement either pushes offsets into dependent slots or, when selfAllign is set, pulls an
 * offset from them, in both cases through ReSetPlacement. ReSetPlacement adds the placing of the
 * InitHouse registered via HouseCreated, scales by allign and asks GameHandler to adjust a
 * waypoint. Every two seconds CreateAlert compares the hens in slot index with that slot's
 * capacity and raises one notification when the slot passes 90 percent full.
 */
using UnityEngine;

public class HousePlacements : MonoBehaviour
{
    public GameObject alert;
    public int index;
    public PopUpHandler popUpHandler;
    GameHandler gameHandler;

    public HousePlacements[] dependentPosition;
    public InitHouse ChildHouse;

    public float allign;
    bool temp;

    public bool selfAllign;

    public float initialPos;

    private void Awake()
    {
        // Taken in Awake so the base z is fixed before any Start or Placement call moves the
        // transform; ReSetPlacement always measures from it.
        initialPos = this.transform.position.z;
    }

    void Start()
    {
        gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        InvokeRepeating("CreateAlert", 2f, 2f);
       
    }

    public void HouseCreated(InitHouse house)
    {
        ChildHouse = house;
    }

    void Update()
    {
       
    }

    bool IsHouseActive()
    {
        if (PriceHandler.IsPriceGreater(gameHandler.numberOfHens[index], "0"))
           
            return true;
        else
            return false;
    }

    void CreateAlert()
    {
        if (IsHouseActive())
        {
            if (PriceHandler.GetFillAmmount(gameHandler.ReturnCapacity(index, "house"), gameHandler.numberOfHens[index]) >0.9f)
            {
                // The notification is sent only while the alert is hidden, so a full house gives
                // one notice per full spell rather than one every two seconds.
                if (!alert.activeSelf)
                {
                    popUpHandler.AddNewNotification("HouseIsFull", null, 2);
                    alert.SetActive(true);
                }
            }
            else
                alert.SetActive(false);
        }

    }

    public void Placement()
    {
        for (int i = 0; i < dependentPosition.Length; i++)
        {
            float childPlacing = 0f;
            
            if (ChildHouse != null)
                childPlacing = ChildHouse.placing;

            if (!selfAllign)
            {
                // Passes this slot's current displacement plus its child's placing. With
                // selfAllign, each iteration overwrites this transform, so the last dependent
                // decides the final z.
                dependentPosition[i].ReSetPlacement(childPlacing + (initialPos - transform.position.z));
            }
            else if (dependentPosition[i].ChildHouse != null)
            {
                ReSetPlacement(dependentPosition[i].ChildHouse.placing + (dependentPosition[i].initialPos - dependentPosition[i].transform.position.z));
            }
            else
            {
                ReSetPlacement(0f);
            }
        }
    }

    public void ReSetPlacement(float pos)
    {
        float childPlacing = 0f;
        if (ChildHouse != null)
            childPlacing = ChildHouse.placing;
        // Example: initialPos 10, pos 2, child placing 1 and allign 3 give 10 + (2 + 1) * 3 = 19.
        float pos_ = initialPos + ((pos + childPlacing)* allign);

        this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, pos_);

        // The GameObject name must parse as an integer, since it is passed on as the waypoint
        // number.
        if (ChildHouse != null)
            gameHandler.AdjustWaypoint(int.Parse(this.transform.gameObject.name));
        
    }
}
