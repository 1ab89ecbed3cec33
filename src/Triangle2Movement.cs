/*
 * Moves a second-player triangle with tank-style controls. Update turns held arrow keys into flags
 * and fires on Right Shift. FixedUpdate applies thrust along the triangle's up axis, turns it,
 * adds recoil after a shot, and clears every flag. Pausing zeroes velocity and stops new flags,
 * and gravity stays 0 throughout. Start sets the shared bullet prefab's scale and bullet
 * knockback.
 */
using Unity.Netcode;
using UnityEngine;

public class Triangle2Movement : MonoBehaviour
{
    public static Triangle2Movement instance;

    [SerializeField] public float speed = 1;
    /// <summary>
    /// Minimum gap in seconds between shots.
    /// </summary>
    private float bulletCooldownTime = 0.5f;

    [SerializeField] public Vector2 move;
    public Rigidbody2D rb;

    /// <summary>
    /// Turn rate in degrees per second.
    /// </summary>
    public float rot;

    public GameObject bulletPrefab;
    public Transform firePoint;
    /// <summary>
    /// Recoil strength on this triangle, separate from the bullet's own knockback set in Start.
    /// </summary>
    public float knockbackSpeed = 50f;

    private float nextFireTime;

    /// <summary>
    /// Set in Update and cleared in FixedUpdate, which hands each input over to the physics step.
    /// </summary>
    private bool canMove, moveDown, moveUp, moveRight, moveLeft, fired;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        // Changes the prefab asset, so every later bullet, including those other scripts spawn
        // from it, uses these values.
        bulletPrefab.transform.localScale = new Vector3(0.1f, 0.1f, 1f); //size of triangle player's bullet
        bulletPrefab.GetComponent<BulletShot>().knockbackSpeed = 400f; //speed of triangle player's bullet
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.instance.isPaused) //pause the game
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
            if (Input.GetKey(KeyCode.UpArrow))
            {
                // Because of the else-if, Up wins when both Up and Down are held. Left likewise
                // wins over Right below.
                moveUp = true;
            }
            else if (Input.GetKey(KeyCode.DownArrow))
            {
                moveDown = true;
            }

            if (Input.GetKey(KeyCode.LeftArrow))
            {
                moveLeft = true;
            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                moveRight = true;
            }

            // Fires once per press, at least bulletCooldownTime (0.5 s) apart.
            if (Time.time > nextFireTime && Input.GetKeyDown(KeyCode.RightShift)) //allows the bullet to emerge
            {
                fired = true;
                // The bullet takes the fire point's position and facing.
                Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
                nextFireTime = Time.time + bulletCooldownTime;
            }
        }
    }

    private void FixedUpdate() //movement
    {
        if (moveUp) //movement up
        {
            // Each held step adds an impulse of speed × fixedDeltaTime along the facing: 1 × 0.02
            // = 0.02.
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
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this turns rot × 0.02
            // degrees per step.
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
            // Recoil opposite the facing: 50 × 0.02 = 1 impulse per shot.
            rb.AddForce(-transform.up * knockbackSpeed * Time.fixedDeltaTime, ForceMode2D.Impulse);
            fired = false;
        
        }
    }
}
