/*
 * Moves the object with iTween when it starts and again each time it is enabled, using the same
 * settings both times. The mode is picked by flag priority: MoveByFlag, then MoveByFlagInLoop,
 * then MoveToFlagInLoop, then MoveToFlag. freezYpos is checked before freezXpos. By modes add xPos
 * and yPos as offsets, To modes head for them as a position, and InLoop modes ping-pong. An
 * optional custom local start position is applied first.
 */
using UnityEngine;

public class moveTo : MonoBehaviour {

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



	// Use this for initialization
	void Start () {

        // The start position is set in local space with z fixed at 1, before any tween reads the
        // transform.
        if(setCustomStartingPosition) {
            gameObject.transform.localPosition = new Vector3(CustomXPos, CustomYPos, 1);
        }

        // MoveBy example for an unrotated object: from (1, 1) with xPos 2 and yPos 3 it ends near
        // (3, 4), and with freezYpos it ends near (3, 1).
        if (MoveByFlag)
        {

            if (freezYpos)
            {
                // MoveBy takes offsets, so the frozen axis moves by 0.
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

            // pingPong runs the offset out and back repeatedly, so the object swings between its
            // start and start plus the offset.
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

            // A looping MoveTo ping-pongs between the enable-time position and the target, and the
            // held axis is the world position read at this moment.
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
        else if (MoveToFlag)
        {
            // freezYpos is checked first, so if both freeze flags are set only y is held.
            if (freezYpos) {
               // MoveTo targets world coordinates, while the custom start position above is local.
               // The two agree only when the parent sits at the origin unrotated and unscaled.
               iTween.MoveTo(gameObject, iTween.Hash("x", xPos, "y", gameObject.transform.position.y, "time", time, "easeType", iTween.EaseType.linear)); 
            }
            else if (freezXpos) {
                iTween.MoveTo(gameObject, iTween.Hash("x", gameObject.transform.position.x, "y", yPos, "time", time, "easeType", iTween.EaseType.linear));
            }
            else {
                // With no freeze flag both coordinates come from xPos and yPos. If none of the
                // four mode flags is set, no tween starts.
                iTween.MoveTo(gameObject, iTween.Hash("x", xPos, "y", yPos, "time", time, "easeType", iTween.EaseType.linear));
            }

        }

 
	}

    /// <summary>
    /// This repeats Start's setup on every enable, so turning the object off and on replays the
    /// move, from the custom start position when one is set.
    /// </summary>
    void OnEnable() {

        if (setCustomStartingPosition)
        {
            gameObject.transform.localPosition = new Vector3(CustomXPos, CustomYPos, 1);
        }

        // Same priority as in Start; a mode flag changed at runtime takes effect on the next
        // enable.
        if (MoveByFlag)
        {

            if (freezYpos)
            {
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

            // Each enable reads the position again, so a loop restarted mid-swing holds the axis
            // wherever the object was then.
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
        else if (MoveToFlag)
        {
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

    }
}
