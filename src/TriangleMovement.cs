/*
 * Moves the first-player triangle under Netcode. Update reads W/S for thrust, A/D for turning and
 * Space for firing, and stores each as a flag. FixedUpdate applies the flags as impulses and
 * rotation, then clears them. Pausing zeroes velocity and stops new input, and gravity stays 0.
 * Start sets the shared bullet prefab's scale and bullet knockback.
 */
using Unity.Netcode;
using UnityEngine;

public class TriangleMovement : NetworkBehaviour
{
    public static TriangleMovement instance;

    [SerializeField] public float speed = 1;
    private float bulletCooldownTime = 0.5f;

    [SerializeField] public Vector2 move;
    public Rigidbody2D rb;

    public float rot;

    public GameObject bulletPrefab;
    public Transform firePoint;
    /// <summary>
    /// Recoil applied to this triangle per shot, separate from the bullet's knockback of 400 set in
    /// Start.
    /// </summary>
    public float knockbackSpeed = 200f;

    private float nextFireTime;

    /// <summary>
    /// Each flag lives from the Update that sets it to the next physics step, which clears it.
    /// </summary>
    private bool canMove, fired, moveUp, moveDown, moveRight, moveLeft;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        bulletPrefab.transform.localScale = new Vector3(0.1f, 0.1f, 1f); //size of triangle player's bullet
        // Writes to the prefab asset, so all later bullets from it share this knockback.
        bulletPrefab.GetComponent<BulletShot>().knockbackSpeed = 400f; //speed of triangle player's bullet
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.instance.isPaused)  //pause the game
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
            //makes the triangle move and rotate
            if (Input.GetKey(KeyCode.W))
            {
                // W takes priority over S, and A over D, through the else-if chains.
                moveUp = true;
            }
            else if (Input.GetKey(KeyCode.S))
            {
                moveDown = true;
            }

            if (Input.GetKey(KeyCode.A))
            {
                moveLeft = true;
            }
            else if (Input.GetKey(KeyCode.D))
            {
                moveRight = true;
            }

            // Fires once per press, at least 0.5 s apart.
            if (Time.time > nextFireTime && Input.GetKeyDown(KeyCode.Space))  //allows the bullet to fire
            {
                fired = true;
                Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
                nextFireTime = Time.time + bulletCooldownTime;
            }


        }
    }

    private void FixedUpdate()
    {
        if (moveUp) //movement up
        {
            // Thrust along the current facing: speed 1 × 0.02 = 0.02 impulse per step while W is
            // held.
            rb.AddForce(transform.up * Time.fixedDeltaTime * speed, ForceMode2D.Impulse);
            moveUp = false;
        }
        else if (moveDown) //movement down
        {
            rb.AddForce(-transform.up * Time.fixedDeltaTime * speed, ForceMode2D.Impulse);
            moveDown = false;
        }

        if (moveLeft) //rotation to left
        {
            // Time.deltaTime equals the fixed step here, so each step turns rot × 0.02 degrees.
            rb.rotation += rot * Time.deltaTime;
            moveLeft = false;
        }
        else if (moveRight) //rotation to right
        {
            rb.rotation -= rot * Time.deltaTime;
            moveRight = false;
        }
        if (fired)
        {
            // Recoil of 200 × 0.02 = 4 impulse, opposite the facing, right after a shot.
            rb.AddForce(-transform.up * knockbackSpeed * Time.fixedDeltaTime, ForceMode2D.Impulse);
            fired = false;

        }

    }
}
