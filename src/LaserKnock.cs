/*
 * Pushes a player away from this object: the trigger stores the collider and sets a flag, and the
 * next physics step applies one impulse along the offset from here to the player, then clears the
 * flag.
 */
using UnityEngine;

public class LaserKnock : MonoBehaviour
{
    public float laserForce = 150f;
    private Collider2D other;
    private bool collided;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Player2")
        {
            this.other = other;
            collided = true;
        }
    }

    private void FixedUpdate()
    {
        if (collided)
        {
            Vector2 dir = other.transform.position - transform.position;
            other.gameObject.GetComponent<Rigidbody2D>().AddForce(dir * laserForce * Time.fixedDeltaTime, ForceMode2D.Impulse);
            collided = false;
        }
    }
}
