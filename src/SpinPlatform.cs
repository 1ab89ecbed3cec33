/*
 * Spins a platform around a pivot and knocks back either player that enters its trigger.
 */
using UnityEngine;

public class SpinPlatform : MonoBehaviour {
    public float speed = 20f;
    public float knock = 50f;
    public Transform spinPoint;

    void Start() {
        
    }

    void Update() {
        // Speed is in degrees per second about the z axis: with speed 20, a full turn takes 18
        // seconds.
        transform.RotateAround(spinPoint.transform.position, new Vector3(0f, 0f, 1f), speed * Time.deltaTime);
    }

    public void OnTriggerEnter2D(Collider2D other) {
        if(other.tag == "Player" || other.tag == "Player2") {
            // Pushes opposite the player's own up axis, so the direction follows the player's
            // rotation rather than the platform's.
            other.GetComponent<Rigidbody2D>().AddForce(-other.transform.up * knock);
        }
    }
}
