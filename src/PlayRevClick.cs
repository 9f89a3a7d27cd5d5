/*
 * Inspector-set data only: six flags, an integer Id and a Reward string.
 */
using UnityEngine;
public class PlayRevClick : MonoBehaviour {
    public bool play, Win, contWin,GlaxyOpen,EatEnemy,Time;
    public int Id;
    public string Reward;
}
