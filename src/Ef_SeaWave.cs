using UnityEngine;

public class Ef_SeaWave : MonoBehaviour
{
    private Vector3 temp = new Vector3();

    void Start()
    {
        // Target is the start position mirrored through the world origin.
        temp = -transform.position;
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, temp, 10 * Time.deltaTime);
    }
}
