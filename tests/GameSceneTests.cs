/*
 * Plays the game scene through the shared Play driver and checks gold, experience, levels, cannon
 * choice, nets, fish waves, timers, the shop and saving by reading scene objects, PlayerCtrl
 * fields and the printed sound log. Each test gets a fresh player from the constructor, so tests
 * share no state beyond the static engine, which Play runs one test at a time. FishAhead stops the
 * wave timer and places one fish where a straight shot lands, which makes catches repeatable.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameSceneTests
{
    /// <summary>
    /// Every test starts in the game scene with 1000 gold at level 1, on in-memory settings and
    /// random seed 7.
    /// </summary>
    public GameSceneTests()
    {
        Start();
        Do("press NewGame");
    }

    static int Fish => Engine.objects.Count(g => g.tag == "Fish");

    // A fish of that kind held still in front of the cannon, with the waves stopped.
    static GameObject FishAhead(int kind)
    {
        // Cancelling the repeating CreateFishs call keeps new waves from adding fish while the
        // test runs.
        Fishes.CancelInvoke("CreateFishs");
        var fish = Object.Instantiate(Fishes.FishPrefabs[kind]);
        // A click at x 640 fires straight up, and a net from that shot lands here.
        fish.transform.position = new Vector3(0, -4, 0);
        return fish;
    }

    [Fact]
    public void TheCannonTurnsTowardTheMouse()
    {
        Do("move 1000 500");
        // With the 1280-wide window, x 1000 lies right of the cannon and gives an angle below -6;
        // x 200 lies left and gives one above 6.
        Assert.True(Player.Angle(Ctrl.PlayerPao[0]) < -6);
        Do("move 200 500");
        Assert.True(Player.Angle(Ctrl.PlayerPao[0]) > 6);
    }

    [Fact]
    public void AClickSpendsTheCostAndFiresABulletFromTheBarrel()
    {
        string said = Do("click 640 700");
        // The level-0 cannon costs 10, so 1000 becomes 990.
        Assert.Equal(990, Ctrl.PlayerGold);
        Assert.Contains("FireMusic", said);
        Assert.Single(Named("Fire_Ef(Clone)"));
        var bullet = Assert.Single(Named("Bullet1_0(Clone)"));
        Assert.Equal(Ctrl.PlayerBulletGroup, bullet.transform.parent);
        Assert.Equal(10, bullet.GetComponent<BulletAttr>().Attack);
        Assert.InRange(bullet.transform.position.y, -7.5f, -7);
    }

    [Fact]
    public void NothingFiresOnAButtonOrWithTooLittleGold()
    {
        // Pressing and releasing on buttons must not count as a shot.
        Do("press AtDown", "press AtUp");
        Assert.Equal(1000, Ctrl.PlayerGold);
        // Five gold is below the 10 cost, so the click fires nothing.
        Ctrl.PlayerGold = 5;
        Do("click 640 700");
        Assert.Empty(Named("Bullet1_0(Clone)"));
        // The gold text is still red after 0.5 s and back to normal by 1.1 s.
        Assert.Contains("GoldText: $5  (red)", Do("wait 0.5"));
        Assert.DoesNotContain("(red)", Do("wait 0.6"));
    }

    [Fact]
    public void TheButtonsAndTheWheelChangeTheCannon()
    {
        string said = Do("press AtUp");
        // Only the second of the five cannons stays active after one step up.
        Assert.Equal(new[] { false, true, false, false, false }, Ctrl.PlayerPao.Select(p => p.activeSelf));
        Assert.Equal("$100", Text("ShootMoneyText"));
        Assert.Single(Named("ChangePao_Ef(Clone)"));
        Assert.Contains("ChangePaoMusic", said);
        Assert.Contains("ButtonMusic", said);
        // From level 1, one step down reaches 0 and the next wraps to 4 ($1000); one step up from
        // 4 wraps back to 0 ($10).
        Do("wheel -1", "wheel -1");
        Assert.Equal(("$1000", 4), (Text("ShootMoneyText"), Ctrl.PaoLv));
        Do("wheel 1");
        Assert.Equal(("$10", 0), (Text("ShootMoneyText"), Ctrl.PaoLv));
    }

    [Fact]
    public void ANetCatchesAFishThatPaysAndLeavesACoinForGetGold()
    {
        // The $100 cannon is needed here; the $10 shot only wounds this fish.
        Do("press AtUp");
        var fish = FishAhead(2);
        string said = Do("click 640 700", "wait 0.5");
        Assert.DoesNotContain(fish, Engine.objects);
        // Gold is 1000 minus the 100 shot plus the fish's 60, and the catch gives 30 experience.
        Assert.Equal((1000 - 100 + 60, 30), (Ctrl.PlayerGold, Ctrl.PlayerExp));
        Assert.Single(Named("Web2(Clone)"));
        Assert.Single(Named("FishDie(Clone)"));
        Assert.Single(Named("Item_Ef(Clone)"));
        Assert.Contains("WebsMusic", said);
        Assert.Contains("Ef_GoldMusic", said);
        // After 1.5 s more, the net, the death effect and the coin are all gone and DieGoldMusic
        // has sounded.
        said = Do("wait 1.5");
        Assert.Empty(Named("Web2(Clone)"));
        Assert.Empty(Named("FishDie(Clone)"));
        Assert.Empty(Named("Gold(Clone)"));
        Assert.Contains("DieGoldMusic", said);
    }

    [Fact]
    public void ACheapShotOnlyWoundsABigFish()
    {
        var fish = FishAhead(2);
        Do("click 640 700", "wait 0.5");
        // One shot from the 10-attack cannon leaves the fish at 20 hit points, alive, and no gold
        // is paid.
        Assert.Equal(20, fish.GetComponent<FishAttr>().FishHp);
        Assert.Contains(fish, Engine.objects);
        Assert.Equal(990, Ctrl.PlayerGold);
    }

    [Fact]
    public void BulletsAndFishAreDestroyedAtTheBorder()
    {
        var fish = Engine.objects.First(g => g.tag == "Fish");
        // A shot aimed right reaches the border within 2 s and leaves no net behind.
        Do("click 1000 700", "wait 2");
        Assert.Empty(Named("Bullet1_0(Clone)"));
        Assert.Empty(Named("Web1(Clone)"));
        Do("wait 20");
        Assert.DoesNotContain(fish, Engine.objects);
    }

    [Fact]
    public void AWaveOfOneKindLeavesEverySecond()
    {
        // After 2.1 s three fish have sorting order 0, one for each kind begun so far.
        Do("wait 2.1");
        var fish = Engine.objects.Where(g => g.tag == "Fish").ToList();
        Assert.Equal(3, fish.Count(f => f.GetComponent<SpriteRenderer>().sortingOrder == 0));
        // Each wave gives its members orders 0 to 3 as they appear; the fourth is still within 1
        // unit of a spawn point.
        var first = fish.Where(f => f.name == fish[0].name).ToList();
        Assert.Equal(new[] { 0, 1, 2, 3 }, first.Select(f => f.GetComponent<SpriteRenderer>().sortingOrder));
        Assert.Contains(Fishes.CreatePositions, p => (p.position - first[3].transform.position).magnitude < 1);
    }

    [Fact]
    public void TheSuperFishPeriodComesAfter240Seconds()
    {
        var banner = GameObject.Find("SuperFishsTip").transform;
        // At 242 s the banner has come down to y 213; by 249 s it has gone back to y 500 and the
        // super-fish period is on.
        Do("wait 242");
        Assert.True(banner.localPosition == new Vector3(118, 213, 0));
        Do("wait 7");
        Assert.True(banner.localPosition == new Vector3(118, 500, 0));
        Assert.True(Fishes.isSuperFishsTime);
        Assert.Single(Named("SeaWave_Ef(Clone)"));
        Do("wait 6");
        var seen = new HashSet<GameObject>(Engine.objects);
        var points = new[] { 2, 5, 10 }.Select(i => Fishes.CreatePositions[i].position).ToList();
        // 2700 frames of 0.02 s make 54 s of play.
        for (int frame = 0; frame < 2700; frame++)
        {
            Do("wait 0.02");
            foreach (var fish in Engine.objects.Where(g => g.tag == "Fish" && seen.Add(g)))
            {
                // The slice drops the first four characters and the seven of "(Clone)", leaving
                // the kind number, which must be 9 to 17.
                Assert.InRange(int.Parse(fish.name[4..^7]), 9, 17);
                Assert.Contains(points, p => (p - fish.transform.position).magnitude < 0.2f);
                Assert.Equal(4, fish.GetComponent<Ef_ObjectTrun>().Speed);
            }
        }
        Assert.True(seen.Count(g => g.tag == "Fish") > 50);
        // At least one fish reached the last sorting order of its wave, MaxNum - 1.
        Assert.Contains(seen, g => g.tag == "Fish" && g.GetComponent<SpriteRenderer>().sortingOrder == g.GetComponent<FishAttr>().MaxNum - 1);
        Assert.False(Fishes.isSuperFishsTime);
        // Once the period ends, the countdown restarts between 230 and 240 s.
        Assert.InRange(SuperFishsTipMove.SuperFish.CreatFishTime, 230, 240);
        Assert.Single(Named("SeaWave_Ef(Clone)"));
        Do("wait 6");
        Assert.Contains(Engine.objects, g => g.tag == "Fish" && seen.Add(g));
        // Waiting out the restarted countdown plus 2 s brings the banner down again.
        Do("wait " + (int)SuperFishsTipMove.SuperFish.CreatFishTime, "wait 2");
        Assert.True(banner.localPosition == new Vector3(118, 213, 0));
    }

    [Fact]
    public void TheGoldTimerGives200EveryMinute()
    {
        // One minute gives 200, so 1000 becomes 1200.
        Do("wait 60");
        Assert.Equal(1200, Ctrl.PlayerGold);
        Do("wait 4.5");
        // The small timer's text is read 4.5 s after the minute's payout.
        Assert.Equal("5 5", Text("SmallTimeCountText"));
    }

    [Fact]
    public void TheBigTimeRewardWaitsForItsButton()
    {
        Do("wait 240");
        // After 240 s the countdown text is hidden until the button is pressed.
        Assert.Null(GameObject.Find("BigTimeCountText"));
        string said = Do("press BigTimeCount");
        // Four minute payouts of 200 and the 500 reward are added to the starting 1000.
        Assert.Equal(1000 + 4 * 200 + 500, Ctrl.PlayerGold);
        Assert.Single(Named("Gold_Ef(Clone)"));
        Assert.Contains("Ef_GoldMusic", said);
        Assert.Null(GameObject.Find("BigTimeCount"));
        // Pressing hides the button and restarts the big countdown, which shows 239 seconds.
        Assert.Equal("239S", Text("BigTimeCountText"));
    }

    [Fact]
    public void EnoughExpRaisesSeveralLevelsAtOnce()
    {
        string said = Do("press Shop", "press ShopExp");
        // One ShopExp press lifts level 1 to 7 with 850 left over, against 2050 needed for the
        // next level.
        Assert.Equal(("7", "学徒", 850), (Text("LvText"), Text("LvNameText"), Ctrl.PlayerExp));
        Assert.Equal(850f / 2050, Ctrl.ExpSlider.value, 4);
        Assert.Equal("7", Text("Text"));
        // There is one level-up effect for each of the six levels gained.
        Assert.Equal(6, Named("LvUp_Ef(Clone)").Length);
        Assert.Contains("PlayerLvUpMusic", said);
        Do("wait 1");
        Assert.Null(GameObject.Find("LvUp"));
    }

    [Fact]
    public void TheCrewRankIsLevelOverTenUpToTheLast()
    {
        (Ctrl.Lv, Ctrl.PlayerExp) = (1, 1150);
        Do("wait 0.02");
        // At level 1, 1150 experience is exactly one level, leaving 0.
        Assert.Equal((2, 0), (Ctrl.Lv, Ctrl.PlayerExp));
        Ctrl.Lv = 109;
        Do("wait 0.02");
        Assert.Equal("深海阎王", Text("LvNameText"));
        Ctrl.Lv = 125;
        Do("wait 0.02");
        Assert.Equal("波塞冬", Text("LvNameText"));
    }

    [Fact]
    public void Level20BringsANewSea()
    {
        // Four ShopExp presses stay below level 20 and start no new sea.
        string said = Do("press Shop", "press ShopExp", "press ShopExp", "press ShopExp", "press ShopExp");
        Assert.DoesNotContain("SeaWaveMusic", said);
        // Seed 2 fixes which sea and music the fifth press picks.
        Random.InitState(2);
        said = Do("press ShopExp");
        Assert.Equal(20, Ctrl.Lv);
        Assert.NotEqual("Sea0", Ctrl.BgImage.sprite.name);
        Assert.NotEqual("Music0", Ctrl.BgMusic.clip.name);
        Assert.Contains("BgMusic", said);
        Assert.Contains("SeaWaveMusic", said);
        Assert.Single(Named("SeaWave_Ef(Clone)"));
    }

    [Fact]
    public void TheShopOpensGivesGoldAndExpAndCloses()
    {
        Do("press Shop");
        Assert.True(Fishes.GetComponent<MainScenesUI>().Shop.activeSelf);
        string said = Do("press ShopGold", "press ShopExp");
        // ShopGold adds 10000 to 1000, and ShopExp lifts level 1 to 7.
        Assert.Equal((11000, 7), (Ctrl.PlayerGold, Ctrl.Lv));
        Assert.Single(Named("Gold_Ef(Clone)"));
        Assert.Contains("Ef_GoldMusic", said);
        Do("press CloseShop");
        Assert.False(Fishes.GetComponent<MainScenesUI>().Shop.activeSelf);
    }

    [Fact]
    public void BackSavesTheGameAndReturnsToTheMenu()
    {
        // Three seconds pass before Back, so each saved timer is 3 s below its start: 60 to 57,
        // 240 to 237.
        Do("wait 3", "press Back");
        Assert.Equal(0, Engine.scene);
        Assert.Equal(1000, PlayerPrefs.GetInt("PlayerGold", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerLv", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerExp", -1));
        Assert.Equal(57, PlayerPrefs.GetFloat("SmallTime", 0), 1);
        Assert.Equal(237, PlayerPrefs.GetFloat("BigTime", 0), 1);
        Assert.Equal(237, PlayerPrefs.GetFloat("CreateFishTime", 0), 1);
    }

    [Fact]
    public void TheWaterTextureAdvancesRoundAndRound()
    {
        // The texture is read from the renderer's material every 0.1 s and should return to Water0
        // after Water3.
        var material = GameObject.Find("Water").GetComponent<MeshRenderer>().material;
        var textures = new List<string>();
        for (int i = 0; i < 5; i++)
        {
            textures.Add(material.mainTexture.name);
            Do("wait 0.1");
        }
        Assert.Equal(new[] { "Water0", "Water1", "Water2", "Water3", "Water0" }, textures);
    }
}
