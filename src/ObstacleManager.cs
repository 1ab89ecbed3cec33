/*
 * Each frame looks up one object by tag and keeps nothing.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    void Update()
    {
        var normalDoors = GameObject.FindGameObjectWithTag("");
    }
}
