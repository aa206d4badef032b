/*
 * Destroys its object Delay seconds after it starts, one second by default.
 */
using UnityEngine;

public class Ef_DestroySelf : MonoBehaviour
{
    public float Delay = 1;

    void Start()
    {
        Destroy(gameObject, Delay);
    }
}
