using UnityEngine;

public class unitCal : MonoBehaviour {
    public char[] unit;
    private int unitManager;
    private double number;
    // Start is called before the first frame update
    void Start() {
        
    }

    /// <summary>
    /// Adds 100 each call. Past 1,000,000 it resets to 0 and moves unitManager up by one.
    /// </summary>
    private void Increment() {
        number += 100;
        if (number > 1000000) {
            number = 0;
            unitManager++;

        }
    }

}
