/*
 * On each enable, optionally places the object at a custom local position and then starts iTween
 * moves chosen by flags. It can also send targetFunction to targetObject when a move ends. Two
 * independent choices run in turn: first an off-screen slide to a fixed world x, then one move
 * from a priority chain of By, looping and To modes, or a move to another object's position.
 * callFuncOnEnd picks between plain and callback variants of the same move.
 */
using UnityEngine;

public class moveToNew : MonoBehaviour {

    public float CustomXPos;
    public float CustomYPos;
    public float xPos;
    public float yPos;
    public float time;
    public bool setCustomStartingPosition;
    public bool freezYpos;
    public bool freezXpos;
    public bool MoveToFlag;
    public bool MoveByFlag;
    public bool MoveOutOfScreen;
    public bool MoveOutOfScreenRight;
    public bool MoveByFlagInLoop;
    public bool MoveToFlagInLoop;
    public bool GetObjectPosition;
    public bool callFuncOnEnd;
    public string targetFunction;
    public GameObject targetObject;
    public GameObject GetPositionOf;

	// Use this for initialization
	void Start () {

        
	}

    void OnEnable()
    {
        if (setCustomStartingPosition)
        {
            // Unlike moveTo, z is not forced to 1: the current world z is written into the local
            // z.
            gameObject.transform.localPosition = new Vector3(CustomXPos, CustomYPos, gameObject.transform.position.z);
        }

        // The off-screen slide always takes 1 second at linear ease and keeps the current y. It
        // ends at world x -10 for MoveOutOfScreen, which is checked first, or at x 5 for
        // MoveOutOfScreenRight.
        if (MoveOutOfScreen && !callFuncOnEnd)
        {         
            iTween.MoveTo(gameObject, iTween.Hash("x", -10f, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear)); 
        }
        else if (MoveOutOfScreenRight && !callFuncOnEnd)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", 5f, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));
        }
        else if (MoveOutOfScreen && callFuncOnEnd)
        {
            // With callFuncOnEnd the same slide also calls CallTargetFunctionMT when it completes.
            iTween.MoveTo(gameObject, iTween.Hash("x", -10f, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
        }
        else if (MoveOutOfScreenRight && callFuncOnEnd)
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", 5f, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
        }

        // This chain is separate from the off-screen one, so with both kinds of flag set, two
        // tweens start on the same object.
        if (MoveByFlag && !callFuncOnEnd)
        {

            if (freezYpos)
            {
                // As in moveTo, the frozen axis moves by 0.
                iTween.MoveBy(gameObject, iTween.Hash("x", xPos, "y", 0, "time", time, "easeType", iTween.EaseType.linear));
            }
            else if (freezXpos)
            {
                iTween.MoveBy(gameObject, iTween.Hash("x", 0, "y", yPos, "time", time, "easeType", iTween.EaseType.linear));
            }
            else
            {
                iTween.MoveBy(gameObject, iTween.Hash("x", xPos, "y", yPos, "time", time, "easeType", iTween.EaseType.linear));
            }

        }
        else if (MoveByFlagInLoop)
        {

            // The looping variants are chosen regardless of callFuncOnEnd and never request a
            // callback.
            if (freezYpos)
            {
                iTween.MoveBy(gameObject, iTween.Hash("x", xPos, "y", 0, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
            }
            else if (freezXpos)
            {
                iTween.MoveBy(gameObject, iTween.Hash("x", 0, "y", yPos, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
            }
            else
            {
                iTween.MoveBy(gameObject, iTween.Hash("x", xPos, "y", yPos, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
            }

        }
        else if (MoveToFlagInLoop)
        {

            if (freezYpos)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", xPos, "y", gameObject.transform.position.y, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong)); 
            }
            else if (freezXpos)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x, "y", yPos, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
            }
            else
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", xPos, "y", yPos, "time", time, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
            }
        }
        else if (MoveToFlag && !callFuncOnEnd)
        {
            // The held axis again comes from the world position read at enable, and freezYpos
            // beats freezXpos.
            if (freezYpos)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", xPos, "y", gameObject.transform.position.y, "time", time, "easeType", iTween.EaseType.linear));
            }
            else if (freezXpos)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x, "y", yPos, "time", time, "easeType", iTween.EaseType.linear));
            }
            else
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", xPos, "y", yPos, "time", time, "easeType", iTween.EaseType.linear));
            }

        }
        else if (MoveByFlag && callFuncOnEnd)
        {
            // Callback variants are tried only after all plain and looping ones. So MoveByFlag
            // with MoveByFlagInLoop or MoveToFlagInLoop also set picks the loop.
            if (freezYpos)
            {
                // Each callback variant names CallTargetFunctionMT on this object, so targetObject
                // and targetFunction must be assigned before the move ends.
                iTween.MoveBy(gameObject, iTween.Hash("x", xPos, "y", 0, "time", time, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
            }
            else if (freezXpos)
            {
                iTween.MoveBy(gameObject, iTween.Hash("x", 0, "y", yPos, "time", time, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
            }
            else
            {
                iTween.MoveBy(gameObject, iTween.Hash("x", xPos, "y", yPos, "time", time, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
            }
        }
        else if (MoveToFlag && callFuncOnEnd)
        {
            if (freezYpos)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", xPos, "y", gameObject.transform.position.y, "time", time, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
            }
            else if (freezXpos)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x, "y", yPos, "time", time, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
            }
            else
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", xPos, "y", yPos, "time", time, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
            }
        }
        else if (GetObjectPosition && callFuncOnEnd)
        {
            // GetObjectPosition acts only with callFuncOnEnd and only when no earlier mode was
            // chosen. It reads GetPositionOf's world x and y once, so later movement of that
            // object is not followed. It sets no ease type, which leaves iTween's default.
            iTween.MoveTo(gameObject, iTween.Hash("x", GetPositionOf.transform.position.x, "y", GetPositionOf.transform.position.y, "time", time, "oncompletetarget", gameObject, "oncomplete", "CallTargetFunctionMT"));
        }

    }

    /// <summary>
    /// SendMessage with no options requires a receiver, so Unity logs an error if no component on
    /// targetObject has a method named targetFunction.
    /// </summary>
    public void CallTargetFunctionMT()
    {
        targetObject.SendMessage(targetFunction);
    }

}
