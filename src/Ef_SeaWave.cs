/*
 * Slides the object from its starting position toward that position mirrored through the world
 * origin, at ten units per second.
 */
using UnityEngine;

public class Ef_SeaWave : MonoBehaviour
{
    private Vector3 target = new Vector3();

    void Start()
    {
        target = -transform.position;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, target, 10 * Time.deltaTime);
    }
}
