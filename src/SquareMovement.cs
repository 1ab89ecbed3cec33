/*
 * Moves a jumping square that shoves other bodies it touches. Each unpaused frame, Update checks
 * for ground, pushes the body sideways from horizontal input and starts a jump coroutine.
 * FixedUpdate then applies the queued jump impulse and extra gravity, and pushes the parent body
 * of the last trigger entered. Update and OnTriggerEnter2D only raise the jump and smash flags,
 * and FixedUpdate consumes and clears them. Mass moves between startingMass, 3 while
 * Powerup.instance.big is set, and smashMass during a jump, and GameManager's pause zeroes
 * velocity and gravity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Unity.Netcode;

public class SquareMovement : NetworkBehaviour
{
    /// <summary>
    /// Set in Start, so it refers to whichever SquareMovement ran Start last.
    /// </summary>
    public static SquareMovement instance;

    [SerializeField] public float speed = 10f, jumpSpeed = 10f;
    [SerializeField] public float fallMultiplier = 2.5f;
    [SerializeField] public float lowJumpMultiplier = 5f;

    /// <summary>
    /// Counts down each frame in JumpUpdate and refills on a Space press, so it works as a jump
    /// buffer: with 0.2, pressing Space up to 0.2 s before landing still jumps once grounded.
    /// </summary>
    [SerializeField] public float jumpTime = 0.2f;
    [SerializeField] public float startingMass = 0.75f;
    [SerializeField] public int jumps = 1;
    [SerializeField] public float pushSpeed = 200f;
    [SerializeField] public float smashMass = 1000f;
    /// <summary>
    /// Holds the starting jumpTime so JumpUpdate can refill the countdown after decrementing it.
    /// </summary>
    private float jumpTimeCounter;
    [SerializeField] public float groundCheckRadius = 0.5f;

    [SerializeField] public Vector2 move;
    [SerializeField] public Rigidbody2D rb;
    [SerializeField] public Rigidbody2D enemyRb;
    [SerializeField] public float velocity;

    [SerializeField] public bool isGrounded;
    [SerializeField] public LayerMask groundMask;
    [SerializeField] public Transform groundCheck;

    [SerializeField] public float magnitude;
    private int count;

    [SerializeField] public Transform enemy;
    private GameObject enemyIns;
    [SerializeField] public Vector3 enemyStartPos;
    [SerializeField] public GameObject smashExplosion;
    [SerializeField] public Transform smashPoint;

    private Vector2 originalVelocity;

    private bool canMove;
    private bool jump, smashLeft, smashRight;
    private Collider2D other;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;

        // Copied before any decrement, because JumpUpdate changes jumpTime from its first frame
        // on.
        jumpTimeCounter = jumpTime;
        jumpTime = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Zero velocity together with zero gravity holds the square in place, and canMove blocks
        // all input handling below.
        if (GameManager.instance.isPaused)
        {
            canMove = false;
            rb.velocity = Vector2.zero;
            rb.gravityScale = 0;
        }
        else
        {
            canMove = true;
            // Gravity is set back to 1 on every unpaused frame, which undoes the pause.
            rb.gravityScale = 1;
        }

        if (canMove == true)
        {
            // Grounded when any collider on groundMask overlaps a circle of groundCheckRadius
            // around groundCheck.
            isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundMask);
            
            // The raw axis gives -1, 0 or 1 with no smoothing. Only x is written, so move.y keeps
            // whatever value it already holds.
            move.x = Input.GetAxisRaw("Horizontal");

            // Scaled by frame time: with speed 10 at 60 fps the force is about 10 × 1/60 ≈ 0.17
            // per frame.
            rb.AddForce(move * speed * Time.deltaTime);

            // A new coroutine starts on every unpaused frame, and its countdown and Space check
            // run at once, before its first yield.
            StartCoroutine(JumpUpdate());

            if (isGrounded == false)
            {
                // Each airborne frame starts another jiggle. Every finished run leaves the x scale
                // where it began (−0.009, +0.009, +0.009, −0.009).
                StartCoroutine(JiggleCube());
            }
            else if (isGrounded == true)
            {
                // Mass is reset every grounded frame, which also replaces any smashMass the jump
                // coroutine set.
                if (Powerup.instance.big == false)
                {
                    rb.mass = startingMass;
                }
                else if (Powerup.instance.big == true)
                {
                    rb.mass = 3f;
                }
               
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }

            // FixedUpdate reads this speed to scale the smash push.
            magnitude = rb.velocity.magnitude;
           
        }

        
    }

    IEnumerator JumpUpdate()
    {
        jumpTime -= Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.Space))
        {
            jumpTime = jumpTimeCounter;
        }

        // Example: Space at t=0 sets jumpTime to 0.2, so landing by about t=0.2 still jumps.
        // Later, the countdown is negative and nothing happens.
        if (jumpTime > 0 && isGrounded == true)
        {
            GameObject smoke1 = null;

            jumpTime = 0;
            count = 1;
            Debug.Log("Jump is true");

            jump = true;

            if (count == 1 && isGrounded == true)
            {
                smoke1 = Instantiate(smashExplosion, smashPoint.position, Quaternion.identity);
            }
            // Smoke appears at launch. After 1 s the mass jumps to smashMass, and 0.5 s later it
            // is restored and a second puff appears, but only if the square is grounded again by
            // then.
            yield return new WaitForSeconds(1f);
            rb.gravityScale = 1f;
            rb.mass = smashMass;
            yield return new WaitForSeconds(0.5f);
            if (count == 1 && isGrounded == true)
            {
                rb.gravityScale = 1f;
                rb.mass = startingMass;
                GameObject smoke2 = Instantiate(smashExplosion, smashPoint.position, Quaternion.identity);
                // Both puffs are removed 0.5 s after the second puff spawns; the first one goes
                // then even when no second puff spawns.
                Destroy(smoke2, 0.5f);
            }
            Destroy(smoke1, 0.5f);
        }

    }

    IEnumerator JiggleCube()
    {
        // Narrows the square, then restores it, widens it and restores it again, in 0.07 s steps.
        transform.localScale = new Vector3(transform.localScale.x - 0.009f, transform.localScale.y, transform.localScale.z);
        yield return new WaitForSeconds(0.07f);
        transform.localScale = new Vector3(transform.localScale.x + 0.009f, transform.localScale.y, transform.localScale.z);
        yield return new WaitForSeconds(0.07f);
        transform.localScale = new Vector3(transform.localScale.x + 0.009f, transform.localScale.y, transform.localScale.z);
        yield return new WaitForSeconds(0.07f);
        transform.localScale = new Vector3(transform.localScale.x - 0.009f, transform.localScale.y, transform.localScale.z);
    }

    private void FixedUpdate()
    {
        if (jump == true)
        {
            // An impulse of jumpSpeed × fixedDeltaTime: 10 × 0.02 = 0.2 at a 50 Hz physics step.
            // The flag is cleared so each jump applies once.
            rb.AddForce(new Vector2(0, jumpSpeed * Time.fixedDeltaTime), ForceMode2D.Impulse);
            jump = false;
        }

        if (rb.velocity.y < 0)
        {
            // When falling, adds (fallMultiplier − 1) more gravity, so with 2.5 the square falls
            // at 2.5× gravity.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1) * Time.fixedDeltaTime;
        }
        else if (rb.velocity.y > 0 && Input.GetKey(KeyCode.Space) == false)
        {
            // When rising without Space held, adds 4 more gravity at lowJumpMultiplier 5, so
            // releasing Space early gives a shorter jump.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.fixedDeltaTime;
        }

       
        // A "SmashCollider" trigger pushes its parent's body right. The force is pushSpeed ×
        // magnitude × fixedDeltaTime, for example 200 × 5 × 0.02 = 20 at speed 5.
        if (smashLeft == true && other != null) //SMASH CODE
        {
            // Saves the square's current velocity for StayStill to restore.
            originalVelocity = GetComponent<Rigidbody2D>().velocity;

            other.transform.parent.GetComponent<Rigidbody2D>().AddForce(Vector2.right * pushSpeed * magnitude * Time.fixedDeltaTime);
            smashLeft = false;
            
            

        }
        else if (smashRight == true && other != null) //SMASH CODE
        {
            originalVelocity = GetComponent<Rigidbody2D>().velocity;

            // The "SmashColliderRight" trigger pushes the other way, with the same scaling.
            other.transform.parent.GetComponent<Rigidbody2D>().AddForce(Vector2.left * pushSpeed * magnitude * Time.fixedDeltaTime);
            smashRight = false;

        }

        

        

        
    }


    public void OnTriggerEnter2D(Collider2D other) //SMASH CODE
    {
        // Stored for every trigger, whatever its tag. FixedUpdate uses it only while a smash flag
        // is set.
        this.other = other;
        if (other.tag == "SmashCollider" && other.tag == "SmashColliderRight")
        {
            Debug.Log("Hit middle");
        }
        else if (other.tag == "SmashCollider")
        {
            smashLeft = true;
        }
        else if (other.tag == "SmashColliderRight")
        {
            smashRight = true;
        }
    }
    /// <summary>
    /// Zeroes velocity for 0.5 s, then restores the velocity saved at the last smash.
    /// </summary>
    IEnumerator StayStill()
    {
        rb.velocity = Vector2.zero;
        yield return new WaitForSeconds(0.5f);
        rb.velocity = originalVelocity;
    }
}
