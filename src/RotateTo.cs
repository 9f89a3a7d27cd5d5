/*
 * On each enable, rotates the object on z either to RotationDegree or by it over time seconds. In
 * the by case it can then send targetFunction as a message to targetObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotateTo : MonoBehaviour
{
    public float time;
    public float RotationDegree;
    public bool RotateTo_Flag;
    public bool RotateBy_Flag;
    public bool callFuncOnEnd;
    public string targetFunction;
    public GameObject targetObject;

    // Use this for initialization
    void Start()
    {
        
    }

    void OnEnable()
    {
        // RotateTo_Flag wins over RotateBy_Flag. With neither set nothing moves, and callFuncOnEnd
        // only matters on the RotateBy path.
        if(RotateTo_Flag) {
             iTween.RotateTo(gameObject, iTween.Hash("z", RotationDegree, "time", time, "easetype", iTween.EaseType.linear));   
        }
        else if (RotateBy_Flag)
        {
            if (callFuncOnEnd)
            {
                iTween.RotateBy(gameObject, iTween.Hash("z", RotationDegree, "time", time, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunction"));
            }
            else
            {
                iTween.RotateBy(gameObject, iTween.Hash("z", RotationDegree, "time", time, "easetype", iTween.EaseType.linear));
            }
        }
    }

    /// <summary>
    /// The tween's oncomplete invokes this by name, so it must keep this exact name.
    /// </summary>
    void CallTargetFunction()
    {
        targetObject.SendMessage(targetFunction);
    }
}
