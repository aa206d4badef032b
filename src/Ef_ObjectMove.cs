/*
 * Moves the object each frame along Direction, in its own local axes, at Speed units per second.
 */
using UnityEngine;

public class Ef_ObjectMove : MonoBehaviour
{
    public float Speed = 1;
    public Vector3 Direction = Vector3.right;

    void Update()
    {
        transform.Translate(Direction
            * Speed * Time.deltaTime);
    }
}
