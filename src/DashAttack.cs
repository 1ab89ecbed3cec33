/*
 * Records the linked PlayerMovement's speed at startup as the speed to return to, alongside
 * tunable dash speed and duration.
 */
using UnityEngine;

public class DashAttack : MonoBehaviour
{
    public Rigidbody2D rb;
    public float dashTime = 2f;
    public float dashSpeed;
    public float defaultSpeed;
    public float time;
    public PlayerMovement playerMovement;
    // Start is called before the first frame update
    void Start()
    {
        defaultSpeed = playerMovement.speed;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
