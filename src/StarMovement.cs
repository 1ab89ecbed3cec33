/*
 * Moves the first-player star under Netcode, with the same flow as the second star. Update reads
 * the Horizontal/Vertical axes, handles pause and fires on Space. FixedUpdate pushes and spins the
 * body. Start finds the Rigidbody2D and sets the shared bullet prefab's size and knockback.
 */
using Unity.Netcode;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarMovement : NetworkBehaviour
{
    public static StarMovement instance;

    [SerializeField] public float speed = 200f;
    [SerializeField] public float rotationSpeed = 0.2f;

    float dashSpeed = 50f;
    [SerializeField] public float bulletDestroyTime = 0.5f;

    float destroyRange = 5f;

    [SerializeField] public float canFireTime = 0.5f;

    private Rigidbody2D rb;
    private Vector2 move;

    public GameObject starBullet;
    private GameObject bullet;
    public GameObject bulletEffect;

    public Transform[] firePoints;

    private float canFire;

    private bool canMove;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // The body is looked up on this GameObject, so it needs a Rigidbody2D before Start runs.
        rb = GetComponent<Rigidbody2D>();

        // Changes the prefab asset, so every later shot, from any script that uses it, gets this
        // scale and knockback.
        starBullet.transform.localScale = new Vector3(0.1f, 0.1f, 1f); //size of star player's bullet
        starBullet.GetComponent<BulletShot>().knockbackSpeed = 350f; //speed of star player's bullet
    }

    // Update is called once per frame
    void Update()
    {
        move.x = Input.GetAxis("Horizontal");
        move.y = Input.GetAxis("Vertical");
        if (GameManager.instance.isPaused) //pauses the game
        {
            canMove = false;
            rb.velocity = Vector2.zero;
            // Gravity is 0 in both branches. Pausing only adds the velocity reset and blocks
            // firing and movement.
            rb.gravityScale = 0;
        }
        else
        {
            canMove = true;
            rb.gravityScale = 0;
        }
        if (canMove == true)
        {
            // Fires once per press, and only after canFire. With canFireTime 0.5, shots are at
            // least 0.5 s apart.
            if (Input.GetKeyDown(KeyCode.Space) && canFire < Time.time) //fires the bullet
            {
                for (int i = 0; i < firePoints.Length; ++i)
                {
                    bullet = Instantiate(starBullet, firePoints[i].position, firePoints[i].rotation);
                    // Each bullet gets its own coroutine, which spawns the effect when that
                    // bullet's Destroy delay runs out.
                    StartCoroutine(BulletWait(bullet.transform));
                    Destroy(bullet, bulletDestroyTime);
                }
                canFire = Time.time + canFireTime;
            }
        }
    }

    private void FixedUpdate()
    {
        if (canMove == true)
        {
            rb.AddForce(move * speed * Time.fixedDeltaTime); //star movement

            // Adds a steady spin whenever the star can move, whatever the input.
            rb.rotation += rotationSpeed * Time.fixedDeltaTime;
        }
    }

    IEnumerator BulletWait(Transform bulletTransform)
    {
        yield return new WaitForSeconds(bulletDestroyTime); //waits until the bullet is destroyed
        if (bulletTransform == null) //the bullet hit something and left its own effect there
        {
            yield break;
        }
        GameObject bulletObject = Instantiate(bulletEffect, bulletTransform.position, Quaternion.identity); //bullet destroy effect
        // Removes the destroy effect 3 s after it spawns.
        Destroy(bulletObject, 3f);
    }
}
