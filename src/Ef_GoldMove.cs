/*
 * Flies this object toward the scene object named GetGold at ten world units per second; the
 * target is looked up once, at start.
 */
using UnityEngine;

public class Ef_GoldMove : MonoBehaviour
{
    //金币粒子特效
    GameObject GetGold;

    void Start()
    {
        GetGold = GameObject.Find("GetGold");
    }
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, GetGold.transform.position, 10 * Time.deltaTime);
    }
}
