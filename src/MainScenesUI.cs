/*
 * Buttons for the fishing scene. The back button saves progress to PlayerPrefs and returns to
 * scene 0, the shop is shown or hidden, and two shop buttons grant 10000 gold or 10000 experience.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainScenesUI : MonoBehaviour
{
    //商店UI
    public GameObject Shop;

    /// <summary>
    /// 返回上一个场景
    /// </summary>
    public void BackButtonDown()
    {
        //保存数据
        PlayerPrefs.SetInt("PlayerGold", PlayerCtrl.UIAttr.PlayerGold);
        PlayerPrefs.SetInt("PlayerExp", PlayerCtrl.UIAttr.PlayerExp);
        PlayerPrefs.SetInt("PlayerLv", PlayerCtrl.UIAttr.Lv);
        PlayerPrefs.SetFloat("SmallTime", PlayerCtrl.UIAttr.SmallTime);
        PlayerPrefs.SetFloat("BigTime", PlayerCtrl.UIAttr.BigTime);
        // PlayerCtrl.Start reads these same keys back, so a key renamed here must also be renamed
        // there.
        PlayerPrefs.SetFloat("CreateFishTime", SuperFishsTipMove.SuperFish.CreatFishTime);
        //转换场景
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// 打开商店
    /// </summary>
    public void OpenShopButtonDown()
    {
        Shop.SetActive(true);
    }

    /// <summary>
    /// 关闭商店
    /// </summary>
    public void CloseShopButtonDown()
    {
        Shop.SetActive(false);
    }

    /// <summary>
    /// 商店获得金币
    /// </summary>
    public void Shop_GetGold()
    {
        PlayerCtrl.UIAttr.PlayerGold += 10000;
        Instantiate(PlayerCtrl.UIAttr.Gold_Ef);
        PlayerCtrl.UIAttr.Ef_GoldMusic.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// 商店获得经验
    /// </summary>
    public void Shop_GetExp()
    {
        // Experience added here turns into levels on the next UpdateUI pass, several levels at
        // once if enough is added.
        PlayerCtrl.UIAttr.PlayerExp += 10000;
    }
}
