/*
 * Turns a flying bullet into a net: touching a Border-tagged collider removes the bullet, while
 * touching a Fish-tagged one spawns a WebAttr net at its position carrying its Attack before
 * removing it.
 */
using UnityEngine;

public class BulletAttr : MonoBehaviour
{
    public int Speed;
    public int Attack;
    public GameObject WebPrefabs;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //子弹碰到边框销毁
        if (collision.tag == "Border")
        {
            Destroy(gameObject);
        }
        //子弹碰到鱼则删除子弹，生成网
        if (collision.tag == "Fish")
        {
            GameObject web = Instantiate(WebPrefabs);
            web.transform.SetParent(gameObject.transform.parent, false);
            web.transform.position = gameObject.transform.position;
            web.GetComponent<WebAttr>().Attack = Attack;
            Destroy(gameObject);
            //命中销毁音效
            PlayerCtrl.UIAttr.WebsMusic.GetComponent<AudioSource>().Play();
        }
    }
}
