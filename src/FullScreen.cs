/*
 * Sets a 1280 by 720 window only when no PlayerGold is saved, which the -1 default marks.
 */
using UnityEngine;

public class FullScreen : MonoBehaviour
{
    int SavedGold;

    void Awake()
    {
        SavedGold = PlayerPrefs.GetInt("PlayerGold", -1);//如果调用的属性不存在则获取默认值
    }

    void Start()
    {
        //首次进入游戏将分辨率设为1280/720普通大小
        if (SavedGold == -1)
        {
            Screen.SetResolution(1280, 720, false);
        }
    }
}
