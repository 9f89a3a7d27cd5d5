/*
 * Launches the object half a second after Start. Its Animator is turned off, and its Rigidbody2D
 * is made dynamic and pushed along the up direction captured at Start, scaled by Nailspeed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophieParticle_Script : MonoBehaviour
{
    private Rigidbody2D rb;
    private Vector2 direction;
    public float Nailspeed;


    // Use this for initialization
    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D> ();

        direction = new Vector2(transform.up.x, transform.up.y);

        Invoke ("PopTrophie", 0.5f);

    }

    void PopTrophie() {

        gameObject.GetComponent<Animator>().enabled = false;
        rb.bodyType = RigidbodyType2D.Dynamic;

        // ForceMode2D.Force given in a single call acts for one physics step, so the push is much
        // smaller than an impulse of the same size.
        rb.AddForce(direction * Nailspeed, ForceMode2D.Force);

    }

}
