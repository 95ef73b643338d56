/*
 * Used both on the falling drone cash box and on its reward display. The box, on its first hit
 * against anything but another drone cash box, spawns the reward display at its screen position,
 * plays a sound, hides its first child and destroys itself after three seconds. An object tagged
 * "TempCanvas" instead credits a random reward at Start and removes itself after one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class DroneReward : MonoBehaviour
{
    public GameObject reward;
    public Text cashText;
    public AudioClip destoryBox;
    private bool checkCollider;
    private GameHandler gameHandler;
    AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {        
        checkCollider = true;
        gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        audio = gameObject.GetComponent<AudioSource>();
        if (gameObject.CompareTag("TempCanvas"))
        {
            Reward();
            Invoke("Destory_", 1.0f);
        }
    }

    void OnCollisionEnter(Collision other)
    {
        // Both the prefab name and the "(Clone)" name are ignored, so boxes that land on each
        // other do not burst.
        if(other.gameObject.name != "Drone Cash Box" && other.gameObject.name != "Drone Cash Box(Clone)")
        {
            if (!checkCollider)
            {
                return;
            }

            // The flag blocks further contacts reported before the collider disable takes effect,
            // so only one reward display is spawned.
            checkCollider = false;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            Vector3 pos = Camera.main.WorldToScreenPoint(this.transform.position);
            GameObject displayRwd = Instantiate(reward);
            displayRwd.SetActive(true);
            // The display's first child is moved to the box's screen-space position, so the popup
            // appears where the box landed.
            displayRwd.transform.GetChild(0).transform.position = pos;
            audio.PlayOneShot(destoryBox);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            Invoke("Destory_", 3.0f);
        }
    }

    void Destory_()
    {
        Destroy(gameObject);
    }

    void Reward()
    {
        string reward;
        // The fraction is drawn between 0.001 and 0.01 and passed to priceMultiplier with the farm
        // value; the result is both credited and shown.
        float dronePercentage = UnityEngine.Random.Range(0.001f, 0.01f);
        reward = PriceHandler.priceMultiplier(gameHandler.FarmValue(), dronePercentage);
        gameHandler.currCash = PriceHandler.AddNumbers(reward, gameHandler.currCash);
        cashText.text = PriceHandler.PriceConverter(reward);
    }
}
