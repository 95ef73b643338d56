/*
 * Replays a notification animation by switching its GameObject off and on every five seconds,
 * starting after a three-second delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class NOtification_anim : MonoBehaviour
{
    public Animator animator_;
    public Image image_;

    // Use this for initialization
    void Start()
    {
        // Root motion is turned off only for the "alert1" sprite.
        if (image_.sprite.name == "alert1")
            SetRootMotion_(false);

        InvokeRepeating("AnimPlay", 3f, 5f);
    }

    void SetRootMotion_(bool value_)
    {
        animator_.applyRootMotion = value_;
    }

    void AnimPlay()
    {
        // Re-enabling restarts the Animator from its default state.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
    
    
}
