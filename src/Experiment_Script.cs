/*
 * Pushes a 2D body along its facing direction at a random speed, then after 0.3 seconds stops
 * setting velocity and switches it to dynamic physics.
 */
using UnityEngine;
using UnityEngine.UI;

public class Experiment_Script : MonoBehaviour
{
    public float moveForce = 80f;

    Rigidbody2D rb;
    Vector2 direction;
    bool stopVelocity;
    void FixedUpdate()
    {
        if (!stopVelocity)
        {
            rb.velocity = direction * moveForce;
        }
    }
    private void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        direction = new Vector2(transform.up.x, transform.up.y);
        // The integer Range excludes its maximum, so Dir is -2 to 2; zero leaves the body still
        // and negative values reverse it.
        int Dir = Random.Range(-2, 3);
        moveForce = Dir * moveForce;
        Invoke("StartNailDrop", 0.3f);
    }
    public void StartNailDrop()
    {
        stopVelocity = true;
        rb.bodyType = RigidbodyType2D.Dynamic;
    }
}
