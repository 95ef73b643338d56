/*
 * Gift cash-box popup. On enable it registers itself with GameHandler, fetches the gift amount and
 * shows it formatted, along with a label picked by GameHandler.giftBoxNum. Collect credits the
 * stored amount and closes the popup; Close only plays a click and notifies GameHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashBoxPopUp : MonoBehaviour
{
    public Text cash,giftType;
    public string[] statment_;
    private GameHandler gameHandler;
    public AudioClip cashCollect;
    private string giftCash;

    void OnEnable()
    {
        Debug.Log("Name " + gameObject.name);

        // Looked up once and kept across later re-enables of the popup.
        if (gameHandler == null)
        {
            gameHandler = GameObject.Find("Game Handler").GetComponent<GameHandler>();
        }

        gameHandler.PopUpManager(gameObject, true);
        giftCash = gameHandler.GiftBoxCash();
        cash.text = PriceHandler.PriceConverter(giftCash);
        // giftBoxNum must be a valid index into statment_.
        giftType.text = statment_[gameHandler.giftBoxNum];
    }

    public void Collect()
    {
        Debug.Log("Cash Collected");
        gameHandler.audio_.PlayOneShot(gameHandler.cashBoxReward);
        // The credited amount is the gift that the popup shows.
        gameHandler.currCash = PriceHandler.AddNumbers(gameHandler.currCash, giftCash);
        gameObject.SetActive(false);
        gameHandler.PopUpManager(gameObject, false);
    }

    public void Close()
    {
        gameHandler.audio_.PlayOneShot(gameHandler.click);
        gameHandler.PopUpManager(gameObject, false);
    }
}
