/*
 * Holds a fish's school limits and rewards, and handles its death. A fish leaving through a
 * Border-tagged trigger is removed without any reward. SubFishLife is reached by name through
 * SendMessage from WebAttr. It subtracts the net's damage and, once HP reaches zero or below,
 * credits gold and experience to PlayerCtrl, spawns the death and coin prefabs at the fish's pose,
 * runs any Ef_PlayEf effects and removes the fish.
 */
using UnityEngine;

public class FishAttr : MonoBehaviour
{
    public int MaxNum;
    public int MaxSpeed;
    public int FishHp;
    public int FishExp;
    public int FishGold;
    public GameObject FishDiePrefabs;
    public GameObject FishGoldPrefabs;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //鱼鱼碰到边框销毁
        if (collision.tag == "Border")
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// 鱼扣血
    /// </summary>
    void SubFishLife(int Value)
    {
        FishHp -= Value;
        // Example: FishHp 250 hit by 100-damage nets drops to 150, then 50, and the third hit
        // takes it to -50, which counts as dead.
        if (FishHp <= 0)
        {
            //金币经验
            PlayerCtrl.UIAttr.PlayerGold += FishGold;
            PlayerCtrl.UIAttr.PlayerExp += FishExp;
            //死亡动效
            GameObject FishDie = Instantiate(FishDiePrefabs);
            FishDie.transform.SetParent(gameObject.transform.parent, false);
            FishDie.transform.position = transform.position;
            FishDie.transform.rotation = transform.rotation;
            //获得金子
            GameObject Gold = Instantiate(FishGoldPrefabs);
            Gold.transform.SetParent(gameObject.transform.parent, false);
            Gold.transform.position = transform.position;
            Gold.transform.rotation = transform.rotation;
            //播放鱼的死亡道具特效
            if (gameObject.GetComponent<Ef_PlayEf>() != null)
            {
                gameObject.GetComponent<Ef_PlayEf>().PlayEffect();
            }
            //销毁
            Destroy(gameObject);
            Destroy(FishDie, 1.5f);

        }
    }
}
