/*
 * Start-menu buttons: NewGame clears the saved progress and loads scene 1, LoadGame loads scene 1
 * with what is saved, and CloseGame quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScenesUI : MonoBehaviour
{
    #region UI按钮方法
    /// <summary>
    /// 新游戏，场景跳转，游戏币等玩家数据回归
    /// </summary>
    public void NewGame()
    {
        //跳转游戏页面        
        PlayerPrefs.DeleteKey("PlayerGold");
        PlayerPrefs.DeleteKey("PlayerExp");
        PlayerPrefs.DeleteKey("PlayerLv");
        PlayerPrefs.DeleteKey("SmallTime");
        PlayerPrefs.DeleteKey("BigTime");
        // The saved CreateFishTime key is not deleted, so the super-fish countdown carries into a
        // new game.
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// 继续游戏场景跳转
    /// </summary>
    public void LoadGame()
    {
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// 关闭游戏
    /// </summary>
    public void CloseGame()
    {
        Application.Quit();
    }
    #endregion
}
