/*
 * Spins the meteor about z by one degree per rendered frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class SpinMeteor : MonoBehaviour //meteor movement
{
    float rotation = 1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Sets an absolute angle from the counter.
        transform.rotation = Quaternion.Euler(0, 0, rotation); //rotation of the meteor
        rotation += 1;
       
    }
}
