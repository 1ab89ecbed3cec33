/*
 * Knocks a player away from this circle's centre with an impulse, recorded on trigger entry and
 * applied once in the next FixedUpdate.
 */
using UnityEngine;

public class BouncyCircle : MonoBehaviour
{
    public float force = 100f;
    bool collided;
    Collider2D other;
    

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Player2") {
            this.other = other;
            collided = true;
        }
    }

    private void FixedUpdate()
    {
        if (collided == true) {
            // The push grows with distance between centres: a player 1 unit away gets 100 × 0.02 =
            // 2 units of impulse at a 0.02 s step.
            Vector2 dirToCenter = other.transform.position - transform.position;
            other.gameObject.GetComponent<Rigidbody2D>().AddForce(dirToCenter * force * Time.fixedDeltaTime, ForceMode2D.Impulse);
            collided = false;
        }
    }

}
