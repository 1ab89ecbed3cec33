/*
 * Moves a second-player star. Update reads the Horizontal2/Vertical2 axes and fires on Right
 * Shift, and FixedUpdate pushes the body and spins it at a constant rate. Gravity stays 0 whether
 * paused or not, so the star floats, and pausing also zeroes its velocity. Start changes the
 * shared bullet prefab, so every shot fired afterwards uses that scale and knockback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Star2Movement : MonoBehaviour
{
    public static Star2Movement instance;

    [SerializeField] public float speed = 200f;
    [SerializeField] public float rotationSpeed = 0.2f;
    [SerializeField] public float dashSpeed = 50f;
    [SerializeField] public float bulletDestroyTime = 0.5f;

    [SerializeField] public float canFireTime = 0.5f;

    [SerializeField] public Rigidbody2D rb;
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

        // Writes to the prefab asset itself rather than to one copy, so the change applies to all
        // later Instantiate calls.
        starBullet.transform.localScale = new Vector3(0.1f, 0.1f, 1f); 
        starBullet.GetComponent<BulletShot>().knockbackSpeed = 350f; 
    }

    // Update is called once per frame
    void Update()
    {
        move.x = Input.GetAxis("Horizontal2");
        move.y = Input.GetAxis("Vertical2");
        if (GameManager.instance.isPaused)
        {
            canMove = false;
            rb.velocity = Vector2.zero;
            rb.gravityScale = 0;
        }
        else
        {
            canMove = true;
            rb.gravityScale = 0;
        }
        if (canMove == true)
        {
            // Example of the cooldown: a shot at t=3.0 sets canFire to 3.5, so the next Right
            // Shift counts only after that.
            if (Input.GetKeyDown(KeyCode.RightShift) && canFire < Time.time)
            {
                for (int i = 0; i < firePoints.Length; ++i)
                {
                    bullet = Instantiate(starBullet, firePoints[i].position, firePoints[i].rotation);
                    // One effect coroutine per bullet, timed to fire when Destroy removes that
                    // bullet.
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
            rb.AddForce(move * speed * Time.fixedDeltaTime);

            // Spins at rotationSpeed degrees per second: 0.2 × 0.02 = 0.004° per 50 Hz step.
            rb.rotation += rotationSpeed * Time.fixedDeltaTime;
        }
    }

    IEnumerator BulletWait(Transform bulletTransform)
    {
        yield return new WaitForSeconds(bulletDestroyTime);
        if (bulletTransform == null) //the bullet hit something and left its own effect there
        {
            yield break;
        }
        GameObject bulletObject = Instantiate(bulletEffect, bulletTransform.position, Quaternion.identity);
        // The effect object is removed 3 s after it appears.
        Destroy(bulletObject, 3f);
    }
}
