/*
 * Spawns a comet at a random x along the top at y 9, moves it toward a random point at y -9 while
 * speeding up and spinning, destroys it there, and knocks away any player it touches with an
 * impulse queued for the next physics step.
 */
using UnityEngine;

public class CometCrash : MonoBehaviour
{
    public float speed = 200f;
    float speedIncrease = 0.08f;
    private Vector2 topPos;
    private Vector2 bottomPos;
    float rotation = 1f;
    Collider2D other;
    public float knockForce = 200f;
    bool collided;

    void Start()
    {
        topPos = new Vector2(Random.Range(-9.52f, 9.80f), 9f);
        transform.position = topPos;
        bottomPos = new Vector2(Random.Range(-9.52f, 9.80f), -9f);
        // The integer overload of Random.Range excludes the upper bound, so starting speed is a
        // whole number from 20 to 30, replacing the inspector value.
        speed = Random.Range(20,31);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector2.MoveTowards(transform.position, bottomPos, speed * Time.deltaTime);
        speed += speedIncrease;
        transform.rotation = Quaternion.Euler(0f, 0f, rotation);
        rotation += 1;
        if (transform.position.y <= bottomPos.y) {
            Destroy(gameObject);
        }
    }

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
            Vector2 dirToCenter = other.transform.position - transform.position;
            // At a 0.02 s step a player 1.5 units away gets 1.5 × 200 × 0.02 = 6 units of impulse.
            other.gameObject.GetComponent<Rigidbody2D>().AddForce(dirToCenter * knockForce * Time.fixedDeltaTime, ForceMode2D.Impulse);
            collided = false;
        }
    }



}
