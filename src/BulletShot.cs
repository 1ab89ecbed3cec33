/*
 * Moves a bullet forward along its up axis each frame and, on touching a player or anything on
 * layer 8, spawns its hit effect and destroys itself.
 */
using UnityEngine;

public class BulletShot : MonoBehaviour
{
    public Rigidbody2D rb;
    public float bulletSpeed = 50f;
    public float knockbackSpeed = 50f;
    public GameObject bulletEffect;


    private void Update()
    {
        transform.position += transform.up * bulletSpeed * Time.deltaTime;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player" || other.tag == "Player2") {
            Vector2 dirToPlayer = other.transform.position - transform.position;
            // Force scales with centre distance, so a player 2 units away gets 2 × 50 = 100 along
            // that line.
            other.gameObject.GetComponent<Rigidbody2D>().AddForce(dirToPlayer * knockbackSpeed);
    
            Instantiate(bulletEffect, transform.position, bulletEffect.transform.rotation);
            Destroy(gameObject);
        }

        if (other.gameObject.layer == 8) {
            Instantiate(bulletEffect, transform.position, bulletEffect.transform.rotation);
            Destroy(gameObject);
        }
    }
}
