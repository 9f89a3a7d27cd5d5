/*
 * Pulses a UI Image's alpha down to alphaRate_Target and back up to 1 without end, stepping by
 * alphaRate each frame. Start begins on the fade-out leg from whatever alpha the Image already
 * has, and Update swaps the two private flags at each end.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInOutNew : MonoBehaviour {

    bool FadingOut = false;
    bool FadingIn = false;
    public float alphaRate;
    public float alphaRate_Target;

	// Use this for initialization
	void Start () {
        FadingOut = true;
	}
	
	// Update is called once per frame
	void Update () {
        if (FadingIn)
        {
            gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r,
                gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, gameObject.GetComponent<Image>().color.a + alphaRate);
            if (gameObject.GetComponent<Image>().color.a >= 1f)
            {
                FadingIn = false;
                FadingOut = true;
            }
        }
        else if (FadingOut)
        {
            gameObject.GetComponent<Image>().color = new Color(gameObject.GetComponent<Image>().color.r,
                gameObject.GetComponent<Image>().color.g, gameObject.GetComponent<Image>().color.b, gameObject.GetComponent<Image>().color.a - alphaRate);
            // The check runs after the step, so alpha can pass the target by up to one alphaRate:
            // from 1 with rate 0.25 and target 0.3, it goes 0.75, 0.5, 0.25 and turns there.
            if (gameObject.GetComponent<Image>().color.a <= alphaRate_Target)
            {
                FadingOut = false;
                FadingIn = true;
            }
        }
	}
}
