/*
 * Starts an iTween MoveTo each time the object is enabled, heading for xPos and yPos over time
 * seconds. The move can wait delayTime seconds first and can hold one axis at its current
 * position.
 */
using UnityEngine;

public class NETmoveTo : MonoBehaviour {

    public float xPos;
    public float yPos;
    public float time;
    public float delayTime;
    public bool freezYpos;
    public bool freezXpos;

	// Use this for initialization
	void Start () {
        
	}

    void OnEnable() {

        // freezYpos wins over freezXpos.
        if (freezYpos && delayTime == 0)
        {
            // The held axis uses the object's world position read at enable time, so it stays
            // where it was when the tween began.
            iTween.MoveTo(gameObject, iTween.Hash("x", xPos, "y", gameObject.transform.position.y, "time", time));
        }
        else if (freezXpos && delayTime == 0)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x, "y", yPos, "time", time));
        }
        else if (freezYpos && delayTime != 0)
        {
            iTween.MoveTo(gameObject, iTween.Hash("delay", delayTime, "x", xPos, "y", gameObject.transform.position.y, "time", time));
        }
        else if (freezXpos && delayTime != 0)
        {
            iTween.MoveTo(gameObject, iTween.Hash("delay", delayTime, "x", gameObject.transform.position.x, "y", yPos, "time", time));
        }
        else {
            // With neither axis held, delay is passed even when it is 0.
            iTween.MoveTo(gameObject, iTween.Hash("delay", delayTime, "x", xPos, "y", yPos, "time", time));
        }
    }
}
