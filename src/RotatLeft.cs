/*
 * Rotates the object around z to 180 and then to 360 in 2-second linear legs. Each leg's
 * completion callback starts the other leg by name, so the spin repeats without end.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotatLeft : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        iTween.RotateTo(gameObject, iTween.Hash("z", 180, "time", 2.0f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "oncompletetarget", gameObject, "oncomplete", "Rotation"));
    }

    public void Rotation()
    {
        iTween.RotateTo(gameObject, iTween.Hash("z", 360, "time", 2.0f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "oncompletetarget", gameObject, "oncomplete", "Start"));
    }
}
