/*
 * Fades the alpha of a UI Image on the same GameObject in one direction chosen by the public
 * flags, keeping its RGB. Start and OnEnable snap alpha to the fade's starting end, 0 for a fade
 * in and 1 for a fade out. Update then steps alpha by alphaRate each frame, and at the far end the
 * component disables itself and clears its flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour {

    public bool FadingOut;
    public bool FadingIn;
    public float alphaRate;

	// Use this for initialization
	void Start () {
        // FadingIn is tested first, so it wins when both flags are set; with neither set, the
        // Image is left untouched.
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
            // alphaRate is added once per Update call and is not scaled by frame time, so at 0.05
            // a fade from 0 takes about 20 frames to reach 1.
            gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r,
                gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, gameObject.GetComponent<Image>().color.a + alphaRate);
            if (gameObject.GetComponent<Image>().color.a >= 1f)
            {
                // Disabling stops further Update calls. Clearing the flag means a later OnEnable
                // neither resets alpha nor restarts a fade until a flag is set again.
                gameObject.GetComponent<FadeInOut>().enabled = false;
                FadingIn = false;
            }
        }
        else if (FadingOut)
        {
            gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r,
                gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, gameObject.GetComponent<Image>().color.a - alphaRate);
            if (gameObject.GetComponent<Image>().color.a <= 0f)
            {
                gameObject.GetComponent<FadeInOut>().enabled = false;
                FadingOut = false;
            }
        }
	}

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
