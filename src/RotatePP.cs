/*
 * Starts a linear, endlessly looping iTween RotateBy on z. iTween's RotateBy reads the amount as
 * whole turns, so 0.5 is a half turn.
 */
using UnityEngine;

public class RotatePP : MonoBehaviour {

    public float rotation_Degree;
    public float time;

	// Use this for initialization
	void Start () {

        iTween.RotateBy(gameObject, iTween.Hash("z", rotation_Degree, "time", time, "easeType", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
	
	}
}
