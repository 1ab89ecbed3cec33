using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    public float health = 100;
    public float knockbackSpeed = 50;
    public float bulletKnockSpeed = 20;
    float knockback;
    Rigidbody2D rb;

    // Start is called before the first frame update
    public void Start()
    {
    }

    public void TakeDamage(float damage)
    {
        health -= damage;
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
    }

    // Update is called once per frame
    public void Update()
    {
    }
}
