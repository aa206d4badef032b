/*
 * A net that lasts DisappearTime seconds and passes its Attack to each Fish-tagged collider
 * entering it, by calling SubFishLife through SendMessage.
 */
using UnityEngine;

public class WebAttr : MonoBehaviour
{
    public float DisappearTime;
    public int Attack;
    private void Start()
    {
        Destroy(gameObject, DisappearTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //鱼碰到网物体，鱼调用扣血方法，发送消息调用
        if (collision.tag == "Fish")
        {
            // One net can hurt several fish, each once per entry.
            collision.SendMessage("SubFishLife", Attack);
        }
    }
}
