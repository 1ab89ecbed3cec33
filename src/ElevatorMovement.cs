/*
 * Moves an object back and forth between two points at moveSpeed units per second, first heading
 * to startPos, and turns around only when it sits exactly on an end point.
 */
using UnityEngine;

public class ElevatorMovement : MonoBehaviour
{
    public float moveSpeed = 3f;
    Vector3 nextPos;
    public Transform firstPos, secondPos, startPos;

    void Start()
    {
        nextPos = startPos.position;
    }

    void Update()
    {
        if (transform.position == firstPos.position)
        {
            nextPos = secondPos.position;
        }

        if (transform.position == secondPos.position)
        {
            nextPos = firstPos.position;
        }

        // MoveTowards never overshoots its target, so the exact equality checks above are reached.
        transform.position = Vector3.MoveTowards(transform.position, nextPos, moveSpeed * Time.deltaTime);
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawLine(firstPos.position, secondPos.position);
    }
}
