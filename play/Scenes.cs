// Does the Unity player's part: builds the two scenes of the build (0 = start menu, 1 = game) as the editor
// would have laid them out, with blank placeholder art, sounds and sizes chosen so that every job can happen.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The object registers itself with the engine when made. World position is not kept on
    /// parenting, so x and y are local to the parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool ui = false)
    {
        var g = new GameObject(name, ui);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Listeners run in the order given, so in the game the button sound comes before the button's
    /// action.
    /// </summary>
    static Button Button(string name, Transform parent, params Action[] listeners)
    {
        var button = Make(name, parent, ui: true).AddComponent<Button>();
        foreach (var listener in listeners) button.onClick += listener;
        return button;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Make(name, parent, ui: true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// "Music" is cut from the clip name, so the source ButtonMusic plays clip Button and the
    /// status shows "ButtonMusic(Button)".
    /// </summary>
    static AudioSource Sound(string name)
    {
        var source = Make(name).AddComponent<AudioSource>();
        source.clip = new AudioClip { name = name.Replace("Music", "") };
        return source;
    }

    /// <summary>
    /// Numbers from 0: Art&lt;Sprite&gt;("Sea", 4) gives Sea0 to Sea3.
    /// </summary>
    static T[] Art<T>(string name, int count) where T : UnityEngine.Object, new() =>
        Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();

    /// <summary>
    /// Taken out of the scene as a prefab, the effect appears only in copies, which keep the Delay
    /// set here.
    /// </summary>
    static GameObject Effect(string name, float delay = 1, float x = 0)
    {
        var effect = Make(name, null, x);
        effect.AddComponent<Ef_DestroySelf>().Delay = delay;
        return Engine.Prefab(effect);
    }

    static GameObject WithCollider(GameObject g, float size, string tag = "Untagged")
    {
        g.tag = tag;
        g.AddComponent<Collider2D>().size = new Vector2(size, size);
        return g;
    }

    /// <summary>
    /// Components added while a builder runs are awakened only after it returns, so fields set
    /// after AddComponent, such as NameList here, are in place by Awake.
    /// </summary>
    public static void StartMenu()
    {
        Make("Main Camera").AddComponent<Camera>();
        Make("EventSystem").AddComponent<EventSystem>();
        var canvas = Make("Canvas", ui: true).transform;
        var menu = canvas.gameObject.AddComponent<StartScenesUI>();
        Button("NewGame", canvas, menu.NewGame);
        Button("Continue", canvas, menu.LoadGame);
        Button("Close", canvas, menu.CloseGame);
        var crew = canvas.gameObject.AddComponent<NameListMove>();
        crew.NameList = Hidden(Make("NameList", canvas, 0, -300, true));
        crew.ButtonDownMusic = Sound("ButtonMusic");
        Button("Crew", canvas, crew.NameListMoveButtonDown);
        Make("FullScreen").AddComponent<FullScreen>();
    }

    public static void Game()
    {
        var camera = Make("Main Camera").AddComponent<Camera>();
        // Size 10 shows 20 units from bottom to top, the height of the field, so one of 1080
        // screen pixels maps to 20 / 1080 units.
        camera.orthographicSize = 10;
        Make("EventSystem").AddComponent<EventSystem>();
        var canvas = Make("Canvas", ui: true).transform;
        var holder = Make("ScriptHolder");
        var player = holder.AddComponent<PlayerCtrl>();
        var fishes = holder.AddComponent<CreateFish>();
        var ui = holder.AddComponent<MainScenesUI>();

        player.BgSprite = Art<Sprite>("Sea", 4);
        player.BgImage = Make("BgImage", canvas, ui: true).AddComponent<Image>();
        player.BgImage.sprite = player.BgSprite[0];
        player.BgMusicGroup = Art<AudioClip>("Music", 4);
        // Each public AudioSource field of PlayerCtrl gets its own object named after the field,
        // which the sound list then shows. BgMusic below must be one of them.
        foreach (var f in typeof(PlayerCtrl).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
            f.SetValue(player, Sound(f.Name));
        player.BgMusic.clip = player.BgMusicGroup[0];
        // Public Text fields become canvas labels the same way, each printed by the status under
        // its field name.
        foreach (var f in typeof(PlayerCtrl).GetFields().Where(f => f.FieldType == typeof(Text)))
            f.SetValue(player, Label(f.Name, canvas));
        player.ShootMoneyText.text = "$10";
        player.ExpSlider = Make("ExpSlider", canvas, ui: true).AddComponent<Slider>();

        Button("AtUp", canvas, player.ButtonDownMusic, player.AtUpButtonDown);
        Button("AtDown", canvas, player.ButtonDownMusic, player.AtDownButtonDown);
        player.BigTimeCountButton = Button("BigTimeCount", canvas, player.ButtonDownMusic, player.BigTimeCountButtonDown);
        Hidden(player.BigTimeCountButton.gameObject);
        player.BackButton = Button("Back", canvas, player.ButtonDownMusic, ui.BackButtonDown);
        Button("Shop", canvas, player.ButtonDownMusic, ui.OpenShopButtonDown);
        // The three shop buttons are children of this hidden panel, so press cannot reach them
        // until the shop is opened.
        ui.Shop = Hidden(Make("Shop", canvas, ui: true));
        Button("CloseShop", ui.Shop.transform, player.ButtonDownMusic, ui.CloseShopButtonDown);
        Button("ShopGold", ui.Shop.transform, player.ButtonDownMusic, ui.Shop_GetGold);
        Button("ShopExp", ui.Shop.transform, player.ButtonDownMusic, ui.Shop_GetExp);

        // Five cannons share one spot near the bottom edge, and only PlayerPao0 is active. FirePos
        // sits 1.5 units along the cannon's own up axis, so it turns with the cannon.
        player.PlayerPao = Enumerable.Range(0, 5).Select(i =>
        {
            var pao = Make("PlayerPao" + i, null, 0, -9);
            var follow = pao.AddComponent<PaoFollow>();
            follow.UGUICanvas = (RectTransform)canvas;
            follow.MainCamera = camera;
            Make("FirePos", pao.transform, 0, 1.5f);
            pao.SetActive(i == 0);
            return pao;
        }).ToArray();
        player.PlayerBulletGroup = Make("PlayerBulletGroup").transform;
        for (int type = 1; type <= 5; type++)
        {
            // Net boxes grow from 3 units for Web1 to 7 for Web5. WebAttr is added after Prefab
            // took the net out of the scene, so only its copies are awakened.
            var net = Engine.Prefab(WithCollider(Make("Web" + type), 2 + type));
            net.AddComponent<WebAttr>().DisappearTime = 1;
            // Reflection fills BulletType1 to BulletType5 with ten bullet prefabs each, named
            // Bullet<type>_<level>, all pointing to their type's net.
            typeof(PlayerCtrl).GetField("BulletType" + type).SetValue(player, Enumerable.Range(0, 10).Select(level =>
            {
                var bullet = Engine.Prefab(WithCollider(Make("Bullet" + type + "_" + level), 0.5f));
                var attr = bullet.AddComponent<BulletAttr>();
                attr.Speed = 15;
                attr.WebPrefabs = net;
                return bullet;
            }).ToArray());
        }

        player.LvUp = Hidden(Make("LvUp", canvas, ui: true));
        player.LvUp.AddComponent<DelayHideSelf>();
        Label("Text", player.LvUp.transform);
        player.Fire_Ef = Effect("Fire_Ef");
        player.ChangePao_Ef = Effect("ChangePao_Ef");
        player.LvUp_Ef = Effect("LvUp_Ef");
        player.Gold_Ef = Effect("Gold_Ef");
        // Crosses the field from x = 40 to its mirror at 10 units a second.
        player.SeaWave_Ef = Effect("SeaWave_Ef", 8, 40);
        player.SeaWave_Ef.AddComponent<Ef_SeaWave>();
        Make("SuperFishsTip", canvas, 118, 500, true).AddComponent<SuperFishsTipMove>();

        // The field is 40 x 20 units, the borders just outside it; fish start inside, facing in.
        WithCollider(Make("GetGold", null, -14, -9), 1).AddComponent<GoldDisappear>();
        // Each tuple is centre x, y, width, height: the left wall covers x from -20 to -19 and y
        // from -11 to 11, and the top wall y from 10 to 11.
        foreach (var (x, y, w, h) in new[] { (-19.5f, 0f, 1f, 22f), (19.5f, 0f, 1f, 22f), (0f, 10.5f, 40f, 1f), (0f, -10.5f, 40f, 1f) })
        {
            var border = Make("Border", null, x, y);
            border.tag = "Border";
            border.AddComponent<Collider2D>().size = new Vector2(w, h);
        }
        fishes.Fish = Make("Fish").transform;
        // Angles as Player.Angle reads them: 0 faces +x, 180 faces -x, -90 faces down and 90 faces
        // up. Of the 17 points, the bottom row lacks x = 0.
        fishes.CreatePositions = new (int x, int y, int angle)[]
        {
            (-17, -6, 0), (-17, -2, 0), (-17, 2, 0), (-17, 6, 0), (17, -6, 180), (17, -2, 180), (17, 2, 180), (17, 6, 180),
            (-12, 8, -90), (-6, 8, -90), (0, 8, -90), (6, 8, -90), (12, 8, -90), (-12, -8, 90), (-6, -8, 90), (6, -8, 90), (12, -8, 90),
        }.Select((p, i) =>
        {
            var point = Make("CreatePos" + i, fishes.Fish, p.x, p.y).transform;
            point.localRotation = Quaternion.Euler(0, 0, p.angle);
            return point;
        }).ToArray();

        var die = Engine.Prefab(Make("FishDie"));
        var coin = Engine.Prefab(WithCollider(Make("Gold"), 0.5f, "Gold"));
        coin.AddComponent<Ef_GoldMove>();
        var item = Effect("Item_Ef");
        // Integer division makes steps: kind 0 has a 1-unit box, MaxNum 10, speed 8, 10 hp and
        // exp, and 20 gold. Kind 17 has a 3-unit box, MaxNum 5, speed 4, 180 hp and exp, and 360
        // gold.
        fishes.FishPrefabs = Enumerable.Range(0, 18).Select(kind =>
        {
            var fish = Engine.Prefab(WithCollider(Make("Fish" + kind), 1 + kind / 6, "Fish"));
            var attr = fish.AddComponent<FishAttr>();
            attr.MaxNum = 10 - kind / 3;
            attr.MaxSpeed = 8 - kind / 4;
            attr.FishHp = attr.FishExp = 10 * (kind + 1);
            attr.FishGold = 2 * attr.FishHp;
            attr.FishDiePrefabs = die;
            attr.FishGoldPrefabs = coin;
            fish.AddComponent<SpriteRenderer>().sprite = new Sprite { name = fish.name };
            // Kinds 2, 5, 8, 11, 14 and 17 also play the item effect.
            if (kind % 3 == 2) fish.AddComponent<Ef_PlayEf>().EffectPrefabs = new[] { item };
            return fish;
        }).ToArray();

        var water = Make("Water");
        water.AddComponent<MeshRenderer>();
        // Water0 to Water3; the material starts with no texture, which show prints as empty.
        water.AddComponent<Ef_WaterWave>().textures = Art<Texture>("Water", 4);
    }
}
