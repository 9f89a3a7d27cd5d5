/*
 * Fades a UI Image's alpha in or out in one direction, like FadeInOut, but disables its own
 * FadeOut component when the fade ends. Start and OnEnable put alpha at the fade's starting end,
 * and Update moves it by alphaRate per frame until 1 or 0 is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeOut : MonoBehaviour {

    public bool FadingOut;
    public bool FadingIn;
    public float alphaRate;
	// Use this for initialization
	void Start () {
        // FadingIn takes priority over FadingOut, and RGB is read back from the Image so only
        // alpha changes.
        if (FadingIn)
        {
            gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r,
                gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, 0f); 
        }
        else if (FadingOut)
        {
            gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r,
                gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, 1f); 
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (FadingIn)
        {
            gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r,
                gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, gameObject.GetComponent<Image>().color.a + alphaRate);
            if (gameObject.GetComponent<Image>().color.a >= 1f)
            {
                gameObject.GetComponent<FadeOut>().enabled = false;
                FadingIn = false;
            }
        }
        else if (FadingOut)
        {
            gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r,
                gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, gameObject.GetComponent<Image>().color.a - alphaRate);
            // The end test follows the step, so with rate 0.3 from 1 the computed alpha goes 0.7,
            // 0.4, 0.1 and then below 0 before the component stops.
            if (gameObject.GetComponent<Image>().color.a <= 0f)
            {
                gameObject.GetComponent<FadeOut>().enabled = false;
                FadingOut = false;
            }
        }
	}

    /// <summary>
    /// This runs on every enable, so re-enabling while a flag is still set restarts the fade from
    /// its starting end.
    /// </summary>
    void OnEnable()
    {
        if (FadingIn)
        {
            gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r,
                gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, 0f);
        }
        else if (FadingOut)
        {
            gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r,
                gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, 1f);
        }
    }

}
