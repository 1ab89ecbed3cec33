/*
 * Pushes a player along this object's local up axis when it enters the trigger, queuing the push
 * in the trigger callback and applying it on the next physics step.
 */
using UnityEngine;

public class Bouncer : MonoBehaviour
{
    public float bounceForce = 150f;
    Collider2D other;
    bool collided;

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Player2") {
            this.other = other;
            collided = true;
        }
    }

    void FixedUpdate()
    {
        if (collided == true) {
            // With defaults, 150 × a 0.02 s step gives a force of 3 along up.
            other.gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * bounceForce * Time.fixedDeltaTime);
            collided = false;
        }
    }


}
