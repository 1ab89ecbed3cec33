/*
 * Moves the first player with the Horizontal axis, Space, and A or D with left shift. Input is
 * read and flagged in Update, and FixedUpdate applies the walking force each step plus each queued
 * jump or dash impulse once. While the round is paused, velocity and gravity are zeroed every
 * frame and no input is read. A dash sets mass to 2, which MoreMass drops to 0.5 after
 * massWaitTime.
 */
using System.Collections;
using Unity.Netcode;
using UnityEngine;

public class PlayerMovement : NetworkBehaviour
{
    public static PlayerMovement instance;
    public float speed = 10f, jumpSpeed = 10f, gravity = 1f, linearDrag = 4f, lowJumpMultiplier = 2f;
    public int jumps = 1;
    bool canMove = true;
    public float groundCheckRadius = 0.5f, smoothingDelay = 5f, jumpTime = 0.2f;
    public float fallMultiplier;
    public float dashForce = 200f;
    float dashTime = 0.5f;
    public float massWaitTime = 0.2f;

    public Vector2 move;
    public Rigidbody2D rb;
    public bool isGrounded;
    public LayerMask groundMask;
    public Transform groundCheck;
    float jumpTimeCounter, dash;
    bool jump, isDashingRight, isDashingLeft;

    void Start()
    {
        instance = this;
        jumpTimeCounter = jumpTime;
        // The configured window moves into jumpTimeCounter; jumpTime is reused as the countdown
        // and starts at zero so nothing is buffered.
        jumpTime = 0;
    }

    void Update()
    {
        if (GameManager.instance.isPaused)
        {
            canMove = false;
            rb.velocity = Vector2.zero;
            rb.gravityScale = 0;
        }
        else
        {
            canMove = true;
            rb.gravityScale = 1f;
        }

        if (canMove)
        {
            isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundMask);

            move.x = Input.GetAxisRaw("Horizontal");
            jumpTime -= Time.deltaTime;

            if (Input.GetKeyDown(KeyCode.Space))
            {
                jumpTime = jumpTimeCounter;
            }

            if (jumpTime > 0 && isGrounded)
            {
                // Zeroing jumpTime consumes the buffered press, so one press gives one jump even
                // if the player stays grounded.
                jumpTime = 0;
                jump = true;
            }

            if (rb.velocity.y < 0)
            {
                rb.velocity += Vector2.up * -9.81f * (fallMultiplier - 1) * Time.deltaTime;
            }
            else
            {
                if (rb.velocity.y > 0 && !Input.GetKey(KeyCode.Space))
                {
                    // Rising without holding Space adds (lowJumpMultiplier - 1) × 9.81 of downward
                    // acceleration, 9.81 with the default of 2, which cuts the jump short.
                    rb.velocity += Vector2.up * -9.81f * (lowJumpMultiplier - 1) * Time.deltaTime;
                }
            }

            // Because of the else, D wins when both A and D are held; the cooldown stores
            // Time.time + 0.5.
            if (Input.GetKey(KeyCode.D) && Input.GetKeyDown(KeyCode.LeftShift) && dash < Time.time)
            {
                isDashingRight = true;
                rb.mass = 2f;
                StartCoroutine(MoreMass());
                dash = Time.time + dashTime;
            }
            else
            {
                if (Input.GetKey(KeyCode.A) && Input.GetKeyDown(KeyCode.LeftShift) && dash < Time.time)
                {
                    isDashingLeft = true;
                    rb.mass = 2f;
                    StartCoroutine(MoreMass());
                    dash = Time.time + dashTime;
                }
            }
        }
    }

    private void FixedUpdate()
    {
        // move keeps its last value during a pause, so this guard is what stops it being applied.
        if (canMove)
        {
            rb.AddForce(move * speed * Time.fixedDeltaTime);
        }

        if (jump)
        {
            rb.AddForce(new Vector2(0f, jumpSpeed * Time.fixedDeltaTime), ForceMode2D.Impulse);
            jump = false;
        }

        if (isDashingLeft)
        {
            // With a step of 0.02 s, a dashForce of 200 gives an impulse of 4 along the object's
            // right axis.
            rb.AddForce(-transform.right * dashForce * Time.fixedDeltaTime, ForceMode2D.Impulse);
            isDashingLeft = false;
        }
        else
        {
            if (isDashingRight)
            {
                rb.AddForce(transform.right * dashForce * Time.fixedDeltaTime, ForceMode2D.Impulse);
                isDashingRight = false;
            }
        }
    }

    IEnumerator MoreMass()
    {
        yield return new WaitForSeconds(massWaitTime);
        rb.mass = 0.5f;
    }
}
