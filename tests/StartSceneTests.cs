/*
 * Checks the start menu: New Game clears saved keys and opens the game scene, Continue restores
 * what Back saved, Close ends the player, Crew slides the name list, and the window size is set
 * only when no game is saved.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class StartSceneTests
{
    [Fact]
    public void NewGameForgetsTheSavedGameAndOpensTheGameScene()
    {
        Start();
        PlayerPrefs.SetInt("PlayerGold", 5);
        PlayerPrefs.SetInt("PlayerLv", 30);
        PlayerPrefs.SetFloat("BigTime", 3);
        Do("press NewGame");
        Assert.Equal(1, Engine.scene);
        Assert.Equal("$1000", Text("GoldText"));
        Assert.Equal("1", Text("LvText"));
        Assert.Equal("学徒", Text("LvNameText"));
        // The keys set before New Game are gone, so the defaults come back.
        Assert.Equal(-1, PlayerPrefs.GetInt("PlayerLv", -1));
        Assert.Equal(-1, PlayerPrefs.GetFloat("BigTime", -1));
    }

    [Fact]
    public void ContinueOpensWhatBackSavedAfterARestart()
    {
        // A file lets the saved settings outlive a second Start.
        string file = Path.GetTempFileName();
        Start(file);
        Do("press NewGame", "press Shop", "press ShopGold", "press ShopExp", "wait 10", "press Back");
        float small = Ctrl.SmallTime, big = Ctrl.BigTime, superFish = SuperFishsTipMove.SuperFish.CreatFishTime;
        Start(file);
        Do("press Continue");
        File.Delete(file);
        Assert.Equal("$11000", Text("GoldText"));
        Assert.Equal("7", Text("LvText"));
        Assert.Equal(850, Ctrl.PlayerExp);
        // Continue's first frame has already ticked, so each restored timer is one frame time
        // below what Back saved.
        Assert.Equal(small, Ctrl.SmallTime + Player.FrameTime, 3);
        Assert.Equal(big, Ctrl.BigTime + Player.FrameTime, 3);
        Assert.Equal(superFish, SuperFishsTipMove.SuperFish.CreatFishTime + Player.FrameTime, 3);
    }

    [Fact]
    public void CloseEndsThePlayer()
    {
        Start();
        Do("press Close");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void CrewSlidesTheNameListInAndBackOut()
    {
        Start();
        var list = GameObject.Find("Canvas").transform.Find("NameList").gameObject;
        Assert.Contains("sounds: ButtonMusic", Do("press Crew"));
        Do("wait 4");
        Assert.True(list.activeSelf);
        // Four seconds are enough for the list to finish sliding in or out.
        Assert.True(list.transform.position == new Vector3(0, 0, 0));
        Assert.Contains("sounds: ButtonMusic", Do("press Crew"));
        Do("wait 4");
        Assert.False(list.activeSelf);
        Assert.True(list.transform.position == new Vector3(0, -300, 0));
    }

    [Fact]
    public void TheWindowIsSetOnlyOnAFirstRun()
    {
        string file = Path.GetTempFileName();
        Start(file);
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        PlayerPrefs.SetInt("PlayerGold", 100);
        Start(file);
        File.Delete(file);
        // Once a key is saved, the second Start leaves the window at 1920 by 1080.
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
    }
}
