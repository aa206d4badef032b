/*
 * Runs the player's side of the fishing scene and exposes itself through the static UIAttr, which
 * other scripts use for gold, experience and shared sounds. Each frame Update reads the scroll
 * wheel to cycle cannons and fires a paid bullet on a left click outside the UI. It then advances
 * the gold timers and levelling in UpdateUI, swaps background and music every 20 levels, and plays
 * the cannon-change sound when PaoLv has moved. Start reads saved progress from PlayerPrefs after
 * every Awake has set the UIAttr and SuperFish singletons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayerCtrl : MonoBehaviour
{
    #region 接口
    /// <summary>
    /// 调用接口 UIAttr.属性 ，类的静态对象
    /// </summary>
    private static PlayerCtrl _UIAttr;
    public static PlayerCtrl UIAttr
    {
        get
        {
            return _UIAttr;
        }
    }
    //void Awake()：因为这个方法是在Start()方法之前执行的，这样就保证了可以在Start方法中使用UIAttr对象。也可以在其他类中调用此类的方法
    private void Awake()
    {
        // Set in Awake so that any script reading UIAttr in its own Start or later finds it; if
        // several PlayerCtrl objects wake, the last one is kept.
        _UIAttr = this;
        // Matching OldPaoLv to the starting PaoLv keeps Update from playing the change sound on
        // the first frame.
        OldPaoLv = PaoLv;
    }
    #endregion

    [Header("UI")]
    public Image BgImage;

    [Header("音乐")]
    public AudioClip[] BgMusicGroup;
    public AudioSource BgMusic;
    public AudioSource FireMusic;
    public AudioSource SeaWaveMusic;
    public AudioSource WebsMusic;
    public AudioSource ButtonMusic;
    public AudioSource DieGoldMusic;
    public AudioSource Ef_GoldMusic;
    public AudioSource PlayerLvUpMusic;
    public AudioSource ChangePaoMusic;

    [Header("玩家炮台类型")]
    /// <summary>
    /// 玩家炮台：数组
    /// </summary>
    public GameObject[] PlayerPao;

    /// <summary>
    /// 玩家子弹类型：数组
    /// </summary>
    public GameObject[] BulletType1;
    /// <summary>
    /// Each BulletType array is indexed by Lv / 10, capped at 9, so each needs 10 prefabs, and each
    /// prefab must carry a BulletAttr.
    /// </summary>
    public GameObject[] BulletType2;
    public GameObject[] BulletType3;
    public GameObject[] BulletType4;
    public GameObject[] BulletType5;

    public Sprite[] BgSprite;

    [Header("升级UI")]
    /// <summary>
    /// 玩家升级UI
    /// </summary>
    public GameObject LvUp;

    #region 特效预制体
    [Header("特效组")]
    public GameObject Fire_Ef;
    public GameObject ChangePao_Ef;
    public GameObject LvUp_Ef;
    public GameObject Gold_Ef;
    public GameObject SeaWave_Ef;
    #endregion
    /// <summary>
    /// 子弹生成地点：将子物体附加到炮台下
    /// </summary>
    public Transform PlayerBulletGroup;

    #region UI
    [Header("UI和游戏对象")]
    /// <summary>
    /// 显示子弹UI币数
    /// </summary>
    public Text ShootMoneyText;

    /// <summary>
    /// 当前游戏币数
    /// </summary>
    public Text GoldText;

    /// <summary>
    /// 玩家等级
    /// </summary>
    public Text LvText;

    /// <summary>
    /// 船员等级 = Lv/10
    /// </summary>
    public Text LvNameText;

    /// <summary>
    /// 小倒计时
    /// </summary>
    public Text SmallTimeCountText;

    /// <summary>
    /// 大倒计时
    /// </summary>
    public Text BigTimeCountText;

    /// <summary>
    /// 大倒计时按钮
    /// </summary>
    public Button BigTimeCountButton;

    /// <summary>
    /// 经验条
    /// </summary>
    public Slider ExpSlider;

    /// <summary>
    /// 返回按钮
    /// </summary>
    public Button BackButton;

    /// <summary>
    /// 设置按钮
    /// </summary>
    public Button SettingButton;

    #endregion
    #region 玩家属性
    /// <summary>
    /// ShootMoney is both the shot cost and the bullet damage, and its length sets how many cannon
    /// levels exist, so PlayerPao needs one cannon per entry.
    /// </summary>
    [Header("玩家属性")]
    /// <summary>
    /// 上一个炮台等级
    /// </summary>
    public int OldPaoLv = 0;

    /// <summary>
    /// 玩家炮弹可选数组
    /// </summary>
    public int[] ShootMoney = { 10, 100, 300, 500, 1000 };

    /// <summary>
    /// 背景图片
    /// </summary>
    public int BgIndex = 0;
    /// <summary>
    /// 玩家炮台等级
    /// </summary>
    public int PaoLv;

    /// <summary>
    /// 玩家等级
    /// </summary>
    public int Lv = 1;

    /// <summary>
    /// 玩家经验
    /// </summary>
    public int PlayerExp = 0;

    /// <summary>
    /// 玩家游戏币
    /// </summary>
    public int PlayerGold = 1000;

    /// <summary>
    /// 玩家转动倒计时
    /// </summary>
    public float BigTime = BigCountDown;

    /// <summary>
    /// 玩家游戏币倒计时
    /// </summary>
    public float SmallTime = SmallCountDown;

    /// <summary>
    /// 颜色备份
    /// </summary>
    public Color GoldColor;
    #endregion

    #region 常量
    /// <summary>
    /// 大转动倒数
    /// </summary>
    public const int BigCountDown = 240;

    /// <summary>
    /// 小赚游戏币倒数时间
    /// </summary>
    public const int SmallCountDown = 60;

    /// <summary>
    /// 船员玩家等级名称
    /// </summary>
    string[] LvName = { "学徒", " 渔夫", "水手", "大副", "船长", "维京人", "两栖怪鱼", "北海巨妖", "海妖塞壬", "涅柔斯", "深海阎王", "波塞冬" };
    #endregion

    /// <summary>
    /// 画布背景变换，海浪特效
    /// </summary>
    void ChangeBg()
    {
        // BgIndex keeps the level tier Lv / 20 between calls, so this runs once each time Lv
        // reaches a new multiple of 20: at Lv 20 the tier 1 differs from the stored 0. A save
        // restored past level 20 triggers it on the first frame.
        if (BgIndex != Lv / 20)
        {
            Instantiate(SeaWave_Ef);
            #region 关卡随机背景图片
            /*随机背景图片数字*/
            BgIndex = Random.Range(0, 4);
            // BgIndex briefly holds a random sprite index from 0 to 3 before the tier below
            // overwrites it, so BgSprite needs at least four entries.
            BgImage.sprite = BgSprite[BgIndex];
            #endregion
            #region 大于多少关卡再进入
            BgIndex = Lv / 20;
            #endregion
            // Picks one of the first four clips at random, so BgMusicGroup needs at least four.
            BgMusic.GetComponent<AudioSource>().clip = BgMusicGroup[Random.Range(0, 4)];
            BgMusic.GetComponent<AudioSource>().Play();
            SeaWaveMusic.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// 按键声音
    /// </summary>
    public void ButtonDownMusic()
    {
        ButtonMusic.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// 更新文字UI
    /// </summary>
    void UpdateUI()
    {
        //金币计时器每60秒赠送200金币
        /*大转盘计时器每240秒这送500金币*/
        BigTime -= Time.deltaTime;
        SmallTime -= Time.deltaTime;
        // Each time SmallTime runs out it grants 200 gold and restarts at 60; any overshoot below
        // zero is dropped.
        if (SmallTime <= 0)
        {
            PlayerGold += 200;
            SmallTime = SmallCountDown;
        }
        // BigTime keeps falling below zero until BigTimeCountButtonDown resets it, and the
        // activeSelf check makes this swap happen only once.
        if (BigTime <= 0 && !BigTimeCountButton.gameObject.activeSelf)
        {
            BigTimeCountText.gameObject.SetActive(false);
            BigTimeCountButton.gameObject.SetActive(true);

        }
        #region 升级
        // The loop lets one frame cover several levels. At Lv 1 with 2500 exp, the cost 1150
        // leaves 1350 and Lv 2, the cost 1300 leaves 50 and Lv 3, and the next cost of 1450 stops
        // the loop.
        while (PlayerExp >= 1000 + 150 * Lv)
        {
            PlayerExp = PlayerExp - (1000 + 150 * Lv);
            Lv++;
            PlayerLvUpMusic.GetComponent<AudioSource>().Play();
            LvUp.SetActive(true);
            LvUp.transform.Find("Text").GetComponent<Text>().text = Lv.ToString();
            Instantiate(LvUp_Ef);
            // Every level gained in this frame starts its own one-second hide, and they all end
            // together.
            StartCoroutine(LvUp.GetComponent<DelayHideSelf>().HideSelf(1));
        }
        #endregion
        #region  获得文字和数据
        GoldText.text = "$" + PlayerGold;
        LvText.text = Lv.ToString();
        // The rank name changes every ten levels: Lv 37 gives entry 3, and from Lv 110 on the last
        // of the 12 entries is kept.
        if (Lv / 10 < 11)
        {
            LvNameText.text = LvName[Lv / 10];
        }
        else
        {
            LvNameText.text = LvName[11];
        }
        //小时间 十位和个位显示
        SmallTimeCountText.text = (int)SmallTime / 10 + " " + (int)SmallTime % 10;
        BigTimeCountText.text = (int)BigTime + "S";
        // Shows progress toward the next level: 50 exp at Lv 3 gives 50 / 1450, about 0.03.
        ExpSlider.value = (float)PlayerExp / (1000 + 150 * Lv);
        #endregion
    }

    /// <summary>
    /// 玩家发射子弹，改变音乐
    /// </summary>
    void PaoFire()
    {
        // Defaults to the first bullet set; the switch below replaces it only when the shot is
        // affordable.
        GameObject[] Bullet = BulletType1;
        //子弹发射类型
        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())//鼠标在画布之上则无法进行操作
        {
            //数值够
            if (PlayerGold - ShootMoney[PaoLv] >= 0)
            {
                // A shot is affordable when gold minus the cost is zero or more; PaoLv 0 to 4 then
                // picks the matching bullet set.
                switch (PaoLv)
                {
                    case 0:
                        Bullet = BulletType1;
                        break;
                    case 1:
                        Bullet = BulletType2;
                        break;
                    case 2:
                        Bullet = BulletType3;
                        break;
                    case 3:
                        Bullet = BulletType4;
                        break;
                    case 4:
                        Bullet = BulletType5;
                        break;
                    default:
                        break;
                }
                // Bullet tier follows player level: Lv 37 gives prefab 3, and anything from Lv 100
                // up uses prefab 9.
                int BulletTypeIndex = Lv / 10;
                BulletTypeIndex = Lv / 10 > 9 ? 9 : BulletTypeIndex;

                // Gold is taken before the bullet exists, and the same cost becomes the bullet's
                // Attack further down.
                PlayerGold -= ShootMoney[PaoLv];

                GameObject Fire = Instantiate(Fire_Ef);
                Fire.transform.position = PlayerPao[PaoLv].transform.position;
                Fire.transform.rotation = PlayerPao[PaoLv].transform.rotation;
                FireMusic.GetComponent<AudioSource>().Play();

                // The bullet is parented without keeping its world pose, then placed in world
                // space at the cannon's FirePos child, which every cannon must have.
                GameObject PlayerBullet = Instantiate(Bullet[BulletTypeIndex]);
                PlayerBullet.transform.SetParent(PlayerBulletGroup, false);
                //子弹旋转制不像素位置
                PlayerBullet.transform.position = PlayerPao[PaoLv].transform.Find("FirePos").position;
                PlayerBullet.transform.rotation = PlayerPao[PaoLv].transform.Find("FirePos").rotation;

                // Bullets travel along their own up axis, which matches the FirePos rotation, at
                // the prefab's BulletAttr Speed.
                Ef_ObjectMove Move = PlayerBullet.AddComponent<Ef_ObjectMove>();
                Move.Speed = PlayerBullet.GetComponent<BulletAttr>().Speed;
                Move.Direction = Vector3.up;
                // Damage equals the price, so a 1000 shot hands 1000 Attack to the net it spawns.
                PlayerBullet.GetComponent<BulletAttr>().Attack = ShootMoney[PaoLv];
            }
            else
            {
                // A shot that cannot be afforded only flashes the gold text red.
                StartCoroutine(PlayerNoShootGold());
            }
        }
    }
    /// <summary>
    /// 转动炮弹按钮
    /// </summary>
    public void AtUpButtonDown()
    {
        // Steps up through the cannons, wrapping from the last back to 0; the old cannon is hidden
        // before the index changes.
        PlayerPao[PaoLv].SetActive(false);
        PaoLv++;
        Instantiate(ChangePao_Ef);
        PaoLv = PaoLv > (ShootMoney.Length - 1) ? 0 : PaoLv;
        PlayerPao[PaoLv].SetActive(true);
        ShootMoneyText.text = "$" + ShootMoney[PaoLv];
    }
    /// <summary>
    /// 转动炮弹按钮
    /// </summary>
    public void AtDownButtonDown()
    {
        // Steps down through the cannons, wrapping from 0 to the last, which is 4 with the default
        // costs.
        PlayerPao[PaoLv].SetActive(false);
        PaoLv--;
        Instantiate(ChangePao_Ef);
        PaoLv = PaoLv < 0 ? (ShootMoney.Length - 1) : PaoLv;
        PlayerPao[PaoLv].SetActive(true);
        ShootMoneyText.text = "$" + ShootMoney[PaoLv];
    }

    /// <summary>
    /// Collects the big-timer bonus of 500 gold and restarts the 240-second countdown with its text
    /// shown again.
    /// </summary>
    public void BigTimeCountButtonDown()
    {
        PlayerGold += 500;
        Instantiate(Gold_Ef);
        BigTimeCountButton.gameObject.SetActive(false);
        BigTimeCountText.gameObject.SetActive(true);
        BigTime = BigCountDown;
        UIAttr.Ef_GoldMusic.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// 鼠标滚轮改变子弹等级
    /// </summary>
    private void ChangeBulletLv()
    {
        // A positive scroll steps up and a negative one steps down.
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            AtUpButtonDown();
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            AtDownButtonDown();
        }
    }

    /// <summary>
    /// Each saved value falls back to the field's current value when its key is missing, as after
    /// NewGame deletes it. SuperFish is already set here because every Awake in the scene runs
    /// before any Start.
    /// </summary>
    private void Start()
    {
        //获取数据
        PlayerGold = PlayerPrefs.GetInt("PlayerGold", PlayerGold);
        PlayerExp = PlayerPrefs.GetInt("PlayerExp", PlayerExp);
        Lv = PlayerPrefs.GetInt("PlayerLv", Lv);
        SmallTime = PlayerPrefs.GetFloat("SmallTime", SmallTime);
        BigTime = PlayerPrefs.GetFloat("BigTime", BigTime);
        //超级鱼计时
        SuperFishsTipMove.SuperFish.CreatFishTime = PlayerPrefs.GetFloat("CreateFishTime", SuperFishsTipMove.SuperFish.CreatFishTime);
    }

    void Update()
    {
        ChangeBulletLv();
        PaoFire();
        UpdateUI();
        ChangeBg();
        // Comparing with the previous PaoLv plays the change sound once for any change, whether it
        // came from the wheel or a button.
        if (OldPaoLv != PaoLv)
        {
            ChangePaoMusic.GetComponent<AudioSource>().Play();
            OldPaoLv = PaoLv;
        }
    }

    /// <summary>
    /// 金币不足，文字变红
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayerNoShootGold()
    {
        // Skipped while the text is already red, so a second failed shot during the flash cannot
        // store red as the colour to restore.
        if (GoldText.color != Color.red)
        {
            GoldColor = GoldText.color;
            GoldText.color = Color.red;
            yield return new WaitForSeconds(1);
            GoldText.color = GoldColor;
        }
    }
}
