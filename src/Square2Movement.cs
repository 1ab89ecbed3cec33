/*
 * Moves player 2's cube from the Horizontal2 axis and the up arrow. It uses a buffered jump,
 * stronger gravity when falling or when the jump key is released early, and mass that changes with
 * state. Update reads input and sets mass, JumpUpdate starts jumps and the landing smash, and
 * FixedUpdate applies the jump impulse and extra gravity. Entering a smash trigger stores the
 * collider and a side flag, which the next FixedUpdate turns into a push on the collider's parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Square2Movement : MonoBehaviour {
    public static Square2Movement instance;
    public float speed = 10f;
    public float jumpSpeed = 10f;
    public float fallMultiplier = 2.5f;
    public float lowJumpMultiplier = 5f;
    public float jumpTime = 0.2f;
    private float jumpTimeCounter;
    public float startingMass = 0.75f;
    public int jumps = 1;
    public float pushSpeed = 200f;
    public float smashMass = 1000f;
    public Vector2 move;
    public Rigidbody2D rb;
    public float velocity;
    public bool isGrounded;
    public float groundCheckRadius = 0.5f;
    public LayerMask groundMask;
    public Transform groundCheck;
    public float magnitude;
    private int count;
    private GameObject enemyIns;
    public Vector3 enemyStartPos;
    public GameObject smashExplosion;
    public Transform smashPoint;
    private Vector2 originalVelocity;
    private bool canMove;
    private bool jump;
    private bool smashLeft;
    private bool smashRight;
    private Collider2D other;

    void Start() {
        instance = this;
        // Turns jumpTime into the buffer length: jumpTimeCounter keeps 0.2 and jumpTime starts at
        // 0, so no jump is queued at load.
        jumpTimeCounter = jumpTime;
        jumpTime = 0f;
    }

    void Update() {
        // While paused, velocity and gravity are zeroed every frame so the cube stays put;
        // unpausing restores a gravity scale of 1.
        if(GameManager.instance.isPaused) {
            canMove = false;
            rb.velocity = Vector2.zero;
            rb.gravityScale = 0f;
        } else {
            canMove = true;
            rb.gravityScale = 1f;
        }

        if(canMove) {
            isGrounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundMask);
            move.x = Input.GetAxisRaw("Horizontal2");
            rb.AddForce(move * speed * Time.deltaTime);

            // The coroutine runs up to its first yield at once, so its key check reads this
            // frame's input.
            StartCoroutine(JumpUpdate());

            // Falling mass is 2, or 4 while Powerup.instance.big is set; on the ground mass drops
            // to startingMass, or to 3 when big.
            if(rb.velocity.y < 0f) {
                if(!Powerup.instance.big) {
                    rb.mass = 2f;
                } else if(Powerup.instance.big) {
                    rb.mass = 4f;
                }
            }

            if(!isGrounded) {
                StartCoroutine(JiggleCube());
            } else if(isGrounded) {
                if(!Powerup.instance.big) {
                    rb.mass = startingMass;
                } else if(Powerup.instance.big) {
                    rb.mass = 3f;
                }
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
            }

            // FixedUpdate uses this to scale smash pushes by the cube's speed.
            magnitude = rb.velocity.magnitude;
        }
    }

    IEnumerator JumpUpdate() {
        // Buffer countdown: pressing up sets 0.2 seconds, so a press up to 0.2 seconds before
        // landing still jumps on touchdown.
        jumpTime -= Time.deltaTime;

        if(Input.GetKeyDown(KeyCode.UpArrow)) {
            jumpTime = jumpTimeCounter;
        }

        if(jumpTime > 0f && isGrounded) {
            // Clearing the buffer stops one press from jumping twice; FixedUpdate consumes the
            // jump flag.
            jumpTime = 0f;
            count = 1;
            jump = true;
            yield return new WaitForSeconds(1f);
            rb.gravityScale = 1f;
            // After one second the cube gets smashMass for half a second. If it is still grounded
            // then, mass resets and the explosion spawns at smashPoint.
            rb.mass = smashMass;
            yield return new WaitForSeconds(0.5f);
            if(count == 1) {
                if(isGrounded) {
                    rb.gravityScale = 1f;
                    rb.mass = startingMass;
                    Instantiate(smashExplosion, smashPoint.position, Quaternion.identity);
                }
            }
        }
    }

    void FixedUpdate() {
        if(jump) {
            // The impulse size is jumpSpeed times the fixed step: with 10 and a 0.02 step, that is
            // 0.2.
            rb.AddForce(new Vector2(0f, jumpSpeed * Time.fixedDeltaTime), ForceMode2D.Impulse);
            jump = false;
        }

        if(rb.velocity.y < 0f) {
            // Adds gravity times (multiplier - 1) each step, so with fallMultiplier 2.5 the cube
            // falls at 2.5 times gravity. Releasing up while rising uses lowJumpMultiplier
            // instead, for a shorter hop.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (fallMultiplier - 1f) * Time.fixedDeltaTime;
        } else if(rb.velocity.y > 0f && !Input.GetKey(KeyCode.UpArrow)) {
            rb.velocity += Vector2.up * Physics2D.gravity.y * (lowJumpMultiplier - 1f) * Time.fixedDeltaTime;
        }

        if (smashLeft == true && other != null)
        {
            originalVelocity = GetComponent<Rigidbody2D>().velocity;
            // A SmashCollider hit pushes the other object's parent right, and a SmashColliderRight
            // hit pushes it left. The force is pushSpeed times this cube's speed times the step,
            // and clearing the flag applies it only once.
            other.transform.parent.GetComponent<Rigidbody2D>().AddForce(Vector2.right * pushSpeed * magnitude * Time.fixedDeltaTime);
            smashLeft = false;
        }
        else if(smashRight == true && other != null)
        {
            originalVelocity = GetComponent<Rigidbody2D>().velocity;
            other.transform.parent.GetComponent<Rigidbody2D>().AddForce(Vector2.left * pushSpeed * magnitude * Time.fixedDeltaTime);
            smashRight = false;
        }
    }

    IEnumerator JiggleCube() {
        // Each run changes x scale by -0.009, +0.009, +0.009 and -0.009 at 0.07-second gaps,
        // netting zero after 0.21 seconds even when runs overlap.
        transform.localScale = new Vector3(transform.localScale.x - 0.009f, transform.localScale.y, transform.localScale.z);
        yield return new WaitForSeconds(0.07f);
        transform.localScale = new Vector3(transform.localScale.x + 0.009f, transform.localScale.y, transform.localScale.z);
        yield return new WaitForSeconds(0.07f);
        transform.localScale = new Vector3(transform.localScale.x + 0.009f, transform.localScale.y, transform.localScale.z);
        yield return new WaitForSeconds(0.07f);
        transform.localScale = new Vector3(transform.localScale.x - 0.009f, transform.localScale.y, transform.localScale.z);
    }

    public void OnTriggerEnter2D(Collider2D other) {
        // Kept for FixedUpdate, which needs the collider to reach its parent's Rigidbody2D.
        this.other = other;

        if(other.tag == "SmashCollider" && other.tag == "SmashColliderRight") {
            Debug.Log("Hit middle");
        } else if(other.tag == "SmashCollider") {
            smashLeft = true;
        } else if(other.tag == "SmashColliderRight") {
            smashRight = true;
        }
    }

    IEnumerator StayStill() {
        // Holds the cube still for half a second, then restores the velocity saved at the last
        // smash push.
        rb.velocity = Vector2.zero;
        yield return new WaitForSeconds(0.5f);
        rb.velocity = originalVelocity;
    }
}
