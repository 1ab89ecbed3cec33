using UnityEngine;

public class Seesaw : MonoBehaviour
{
    private Rigidbody2D rb;

    void Start()
    {
        //get component
        rb = GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        //add torque in two dimensions
        rb.AddTorque(0f, ForceMode2D.Force);
    }
}
