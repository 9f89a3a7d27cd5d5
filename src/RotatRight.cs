/*
 * Keeps the object turning by alternating iTween rotations to z -360 and to z -180, each lasting
 * time seconds. Awake starts the first leg and each oncomplete callback starts the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotatRight : MonoBehaviour
{

    public float time;
    // Use this for initialization
    void Awake()
    {
        Rotation();
    }

    public void Rotation()
    {
        iTween.RotateTo(gameObject, iTween.Hash("z", -360, "time", time, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "oncompletetarget", gameObject, "oncomplete", "RotationReset"));
    }

    void RotationReset()
    {
        iTween.RotateTo(gameObject, iTween.Hash("z", -180, "time", time, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "oncompletetarget", gameObject, "oncomplete", "Rotation"));
    }
}
