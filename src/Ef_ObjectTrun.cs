/*
 * Spins the object about its local z axis at Speed degrees per second.
 */
using UnityEngine;

public class Ef_ObjectTrun : MonoBehaviour
{
    public float Speed = 1;

    void Update()
    {
        transform.Rotate(Vector3.forward, Speed * Time.deltaTime);
    }
}
