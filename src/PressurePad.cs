using UnityEngine;

public class PressurePad : MonoBehaviour
{
    //assign transform of platform for exclusive enemy
    public Transform enemy;
    public float pushSpeed = 400;


    public void OnTriggerEnter2D(Collider2D other)
    {
        //if player enters platform, push enemy platform by adding force
        if (other.tag == "Player")
        {
            enemy.GetComponent<Rigidbody2D>().AddForce(Vector2.left * pushSpeed);
        }
    }
}
