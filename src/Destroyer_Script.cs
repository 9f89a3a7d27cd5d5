/*
 * Deletes the game object of any 2D collider that enters this trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class Destroyer_Script : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col)
    {
        Destroy(col.gameObject);
    }
}
