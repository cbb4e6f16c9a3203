/*
 * Builds scene 0 entirely in code. It registers placeholder audio clips and the item slot template
 * with Resources, fills SkinManager, and creates the camera, lava, player and start tile, inactive
 * templates for tiles, pickups and clouds, the managers and the UI canvas. As it goes, it wires
 * each script's public fields to the objects it has just made. Every object is made through
 * Create, so parent, local position, tag and active state are applied in the same order
 * everywhere. Sprite sizes given to Blank matter, because a BoxCollider2D with no size set takes
 * its sprite's size. BuildUI runs last and hands the HUD and panels back to GameManager, and
 * CreateSettings supplies GameManager.Advance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0 (SceneManager.LoadScene(0) builds it): creates and wires every object that the scripts'
/// public fields name, in its plainest working form. Sprites are blank named placeholders and audio
/// clips silent placeholders. Prefab templates are kept inactive so that pooled copies start
/// inactive.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        //音频资源：每个播放的音频名称对应一个占位音频
        foreach (FieldInfo field in typeof(Consts).GetFields())
        {
            // Only Consts fields whose names begin with BG or UI are read as clip names; each
            // value is cast to string and gets a silent clip under ResAudio/ followed by that
            // value.
            if (field.Name.StartsWith("BG") || field.Name.StartsWith("UI"))
            {
                string clip = (string)field.GetValue(null);
                Resources.Register("ResAudio/" + clip, new AudioClip(clip));
            }
        }

        //皮肤
        SkinManager skinManager = Create("SkinManager").AddComponent<SkinManager>();
        // Names and prices line up by index, so Luke costs 0, Percy 100, Jack 200 and Cheny 300;
        // only index 0 gets isDefaultLock.
        string[] characters = { "Luke", "Percy", "Jack", "Cheny" };
        int[] prices = { 0, 100, 200, 300 };
        for (int i = 0; i < characters.Length; i++)
        {
            string n = characters[i];
            // Each sprite name is the character name plus a fixed suffix, so Jack gives Jack_head,
            // Jack_idle0, Jack_idle1, Jack_jump and Jack_dead.
            skinManager.Skins.Add(new SkinManager.Skin
            {
                price = prices[i],
                isDefaultLock = i == 0,
                characterName = n,
                characterHead = Blank(n + "_head"),
                characterIdle0 = Blank(n + "_idle0"),
                characterIdle1 = Blank(n + "_idle1"),
                characterJump = Blank(n + "_jump"),
                characterDead = Blank(n + "_dead"),
            });
        }

        //音频
        GameObject audio = Create("AudioManager");
        // Background music and UI sounds get separate AudioSources, each on its own child of
        // AudioManager.
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        audioManager.bgAudio = Create("bgAudio", audio.transform).AddComponent<AudioSource>();
        audioManager.uiAudio = Create("uiAudio", audio.transform).AddComponent<AudioSource>();

        //摄像机、地板与背景：地板与背景跟随摄像机
        GameObject cameraObject = Create("Main Camera", null, 0, -4, "MainCamera");
        // Create always leaves z at 0, so the camera's z of -10 is set here; x and y stay at 0 and
        // -4.
        cameraObject.transform.position = new Vector3(0, -4, -10);
        // With the stub Screen of 1080 by 1920, size 10 gives a view 20 units high and 10 * 1080 /
        // 1920 * 2 = 11.25 wide, spanning y -14 to 6 at the start, which the 12 by 20 backgrounds
        // cover.
        cameraObject.AddComponent<Camera>().orthographicSize = 10;
        FollowTarget follow = cameraObject.AddComponent<FollowTarget>();
        // As a child of the camera, the floor's local y of -11 puts it at world y -15, one unit
        // below the view's lower edge at -14, and it moves with the camera; its 30 by 1 trigger is
        // sized by hand because it has no sprite.
        GameObject floor = Create("Floor", cameraObject.transform, 0, -11, "Floor");
        Collider(floor, true).size = new Vector2(30, 1);
        Sprite[] backgrounds = { Blank("BG_World", 12, 20), Blank("BG_ReversedWorld", 12, 20) };
        // The background is also a child of the camera and starts with the first of the two
        // backgrounds, which GameManager also receives as BGs.
        GameObject background = Create("Background", cameraObject.transform);
        Renderer(background, backgrounds[0]);
        background.AddComponent<Adjust>();

        //熔岩
        GameObject lava = Create("Lava", null, 0, -60, "Lava");
        // The collider is added after the renderer and given no size, so it takes the sprite's 12
        // by 40; centred at y -60, the lava's top starts at -40.
        Renderer(lava, Blank("Lava", 12, 40));
        Collider(lava, true);
        lava.AddComponent<LavaMove>();
        lava.AddComponent<LavaShake>();

        //玩家：点击开始游戏前不激活
        GameObject player = Create("Player", null, 0, -9.25f, "Player", false);
        // The player is inactive until play starts; y -9.25 rests its 1-unit-high box on the start
        // tile's top at -10 + 0.25 = -9.75, the same height Host.Land computes.
        Renderer(player, Blank("Luke_idle0"));
        player.AddComponent<Rigidbody2D>().gravityScale = 3;
        // The box is set to 0.8 by 1 instead of the 1 by 1 it would take from the Luke_idle0
        // sprite.
        Collider(player, false).size = new Vector2(0.8f, 1);
        Player playerScript = player.AddComponent<Player>();
        playerScript.normal = Blank("Player_normal");
        // The particle object sits half a unit below the player's centre, at the bottom of its
        // box; it and jumpDir start inactive.
        playerScript.particle = Create("particle", player.transform, 0, -0.5f, null, false);
        playerScript.particle.AddComponent<ParticleSystem>();
        playerScript.jumpDir = Create("jumpDir", player.transform, 0, 0, null, false);
        Renderer(playerScript.jumpDir, Blank("JumpDir"));
        // FrameAnimator starts disabled, so the player's sprite does not cycle until it is
        // enabled.
        player.AddComponent<FrameAnimator>().enabled = false;
        // FollowTarget's target is a child point 5 units above the player, not the player's own
        // transform.
        follow.target = Create("CameraTarget", player.transform, 0, 5).transform;

        //地块：草、沙、石、雪、冰各有长、中、短三种
        var tileSprites = new List<Sprite>();
        // Sprites go in terrain by terrain in L, M, S order, so terrain t and size s sit at index
        // t * 3 + s (SnowM is 3 * 3 + 1 = 10); widths are 3, 2 and 1, all 0.5 high.
        foreach (string terrain in new[] { "Grass", "Sand", "Rock", "Snow", "Ice" })
        {
            tileSprites.Add(Blank(terrain + "L", 3, 0.5f));
            tileSprites.Add(Blank(terrain + "M", 2, 0.5f));
            tileSprites.Add(Blank(terrain + "S", 1, 0.5f));
        }
        // The tile template is inactive so that copies start inactive; both it and the start tile
        // get all 15 sprites and the player.
        GameObject tilePrefab = Create("TilePrefab", null, 0, 0, "Tile", false);
        Renderer(tilePrefab, tileSprites[0]);
        Tile tileScript = tilePrefab.AddComponent<Tile>();
        tileScript.sprites = tileSprites.ToArray();
        tileScript.player = player;
        // The start tile is named 0 and sits at y -10; its collider comes after its renderer, so
        // it is a solid 3 by 0.5 box taken from the GrassL sprite.
        GameObject startTile = Create("0", null, 0, -10, "Tile");
        Renderer(startTile, tileSprites[0]);
        Collider(startTile, false);
        Tile startTileScript = startTile.AddComponent<Tile>();
        startTileScript.sprites = tileSprites.ToArray();
        startTileScript.player = player;

        //金币、道具、敌人、黑洞、云朵的预制体
        GameObject coinPrefab = Pickup("CoinPrefab", Blank("Coin", 0.5f, 0.5f));
        // Pickup gives every template a CircleCollider2D trigger of the default radius 0.5, so 1
        // unit across whatever the sprite's size.
        coinPrefab.AddComponent<Coin>();
        GameObject itemPrefab = Pickup("ItemPrefab", null);
        Item itemScript = itemPrefab.AddComponent<Item>();
        // The five item sprites are in the same order as the slot sprites registered in BuildUI,
        // and powerTime gets one zeroed entry for each.
        itemScript.sprites = Blanks("Heart", "HealDrug", "NJump3", "NJump5", "NJump10");
        itemScript.powerTime = new float[5];
        itemScript.used = new GameObject[0];
        itemScript.player = player;
        GameObject enemyPrefab = Pickup("EnemyPrefab", null);
        // The tag is set here because Pickup creates its object untagged.
        enemyPrefab.tag = "Enemy";
        Enemy enemyScript = enemyPrefab.AddComponent<Enemy>();
        // sprites, Speed and Distance each have three entries; index 1, for example, holds Bird1,
        // 1.5 and 3.
        enemyScript.sprites = Blanks("Bird0", "Bird1", "Bird2");
        enemyScript.Speed = new[] { 1f, 1.5f, 2f };
        enemyScript.Distance = new[] { 2f, 3f, 1.5f };
        GameObject blackHolePrefab = Pickup("BlackHolePrefab", Blank("BlackHole", 1.5f, 1.5f));
        blackHolePrefab.AddComponent<BlackHole>();
        // Clouds get a renderer with no sprite and no collider; Cloud itself holds the eight
        // sprites.
        GameObject cloudPrefab = Create("CloudPrefab", null, 0, 0, null, false);
        Renderer(cloudPrefab, null);
        cloudPrefab.AddComponent<Cloud>().sprites = Blanks("Cloud0", "Cloud1", "Cloud2", "Cloud3", "Cloud4", "Cloud5", "Cloud6", "Cloud7");

        //游戏管理
        GameManager gameManager = Create("GameManager").AddComponent<GameManager>();
        gameManager.tilePrefab = tilePrefab;
        gameManager.itemPrefab = itemPrefab;
        gameManager.coinPrefab = coinPrefab;
        gameManager.enemyPrefab = enemyPrefab;
        gameManager.blackHolePrefab = blackHolePrefab;
        gameManager.floor = floor;
        gameManager.Advance = CreateSettings();
        // Pickups is an empty active root whose transform GameManager receives as parent.
        gameManager.parent = Create("Pickups").transform;
        gameManager.player = player;
        gameManager.tile = startTile;
        gameManager.BGs = backgrounds;
        gameManager.background = background;
        gameManager.items = new List<GameObject>();

        // BGManager gets the same camera-bound floor as GameManager.
        BGManager bgManager = Create("BGManager").AddComponent<BGManager>();
        bgManager.cloudPrefab = cloudPrefab;
        bgManager.floor = floor;

        // The two burst systems sit 3 units left and right of the Bursts object.
        GameObject bursts = Create("Bursts");
        bursts.AddComponent<BurstController>().particleSystems = new List<ParticleSystem>
        {
            Create("Burst0", bursts.transform, -3, 0).AddComponent<ParticleSystem>(),
            Create("Burst1", bursts.transform, 3, 0).AddComponent<ParticleSystem>(),
        };

        // BuildUI must come after GameManager exists, because it writes the HUD, pause, tips,
        // scores and settings scripts into it.
        BuildUI(gameManager, player);
    }

    /// <summary>
    /// The canvas with one panel for each PanelType, in UIManager's list, all closed until UIManager
    /// opens Main; the full-screen fade image; the item slot prefab under "ResPrefabs/Item".
    /// </summary>
    private static void BuildUI(GameManager gameManager, GameObject player)
    {
        GameObject canvas = Create("Canvas");
        UIManager uiManager = Create("UIManager").AddComponent<UIManager>();
        // Panels are added in PanelType order, so each list index equals the enum value that
        // UIManager.OpenPanel takes and Host.Screen casts back; all of them start inactive.
        foreach (PanelType type in Enum.GetValues(typeof(PanelType)))
        {
            uiManager.panels.Add(Create(type.ToString(), canvas.transform, 0, 0, null, false));
        }
        Transform main = uiManager.panels[(int)PanelType.Main].transform;
        Transform inGame = uiManager.panels[(int)PanelType.InGame].transform;
        Transform pause = uiManager.panels[(int)PanelType.Pause].transform;
        Transform gameOver = uiManager.panels[(int)PanelType.GameOver].transform;
        Transform revive = uiManager.panels[(int)PanelType.Revive].transform;
        Transform store = uiManager.panels[(int)PanelType.Store].transform;
        Transform rank = uiManager.panels[(int)PanelType.Rank].transform;
        Transform settings = uiManager.panels[(int)PanelType.Settings].transform;

        UI_Main uiMain = main.gameObject.AddComponent<UI_Main>();
        uiMain.player = Picture(main, "player");
        uiMain.player.gameObject.AddComponent<Jump>();

        UI_InGame hud = inGame.gameObject.AddComponent<UI_InGame>();
        hud.player = player;
        hud.imgIconInGame = Picture(inGame, "imgIconInGame");
        hud.txtName = Label(inGame, "txtName");
        hud.hp0 = Picture(inGame, "hp0", Blank("Heart"));
        hud.hp1 = Picture(inGame, "hp1", Blank("Heart"));
        hud.hp2 = Picture(inGame, "hp2", Blank("Heart"));
        hud.txtCoin = Label(inGame, "txtCoin");
        hud.txtScore = Label(inGame, "txtScore");
        hud.txtHeight = Label(inGame, "txtHeight");
        hud.springFG = Picture(inGame, "springFG", Blank("SpringBar"));
        hud.skillFG = Picture(inGame, "skillFG", Blank("SkillBar"));
        Create("Items", inGame);
        // The skill button starts inactive, with its image and four skill sprites already wired.
        hud.skillBtn = Create("skillBtn", inGame, 0, 0, null, false);
        UI_Skill skill = hud.skillBtn.AddComponent<UI_Skill>();
        skill.player = player;
        skill.imgSkill = Picture(hud.skillBtn.transform, "imgSkill");
        skill.sprites = Blanks("Skill_NJump", "Skill_LukUp", "Skill_BlackHole", "Skill_DoubleCoins");
        GameObject tipsObject = Create("Tips", inGame);
        UI_Tips tips = tipsObject.AddComponent<UI_Tips>();
        tips.txtTips = Label(tipsObject.transform, "txtTips");
        tips.txtLevel = Label(tipsObject.transform, "txtLevel");
        tips.txtSkill = Label(tipsObject.transform, "txtSkill");
        tips.txtItem = Label(tipsObject.transform, "txtItem");
        // The full-screen white image belongs to the HUD and starts inactive.
        hud.white = Picture(inGame, "white", Blank("White")).gameObject;
        hud.white.SetActive(false);

        UI_Pause uiPause = pause.gameObject.AddComponent<UI_Pause>();
        hud.imgIconPause = Picture(pause, "imgIconPause");
        uiPause.txtName = Label(pause, "txtName");
        uiPause.hp0 = Picture(pause, "hp0", Blank("Heart"));
        uiPause.hp1 = Picture(pause, "hp1", Blank("Heart"));
        uiPause.hp2 = Picture(pause, "hp2", Blank("Heart"));
        uiPause.txtCoin = Label(pause, "txtCoin");
        uiPause.txtScore = Label(pause, "txtScore");

        UI_GameOver uiGameOver = gameOver.gameObject.AddComponent<UI_GameOver>();
        uiGameOver.txtBest = Label(gameOver, "txtBest");
        uiGameOver.txtScore = Label(gameOver, "txtScore");

        UI_Revive uiRevive = revive.gameObject.AddComponent<UI_Revive>();
        uiRevive.txtReviveCosts = Label(revive, "txtReviveCosts");
        uiRevive.txtReviveUp = Label(revive, "txtReviveUp", "复 活");
        uiRevive.txtReviveDown = Label(revive, "txtReviveDown", "确 认");
        uiRevive.txtReviveTips = Label(revive, "txtReviveTips");

        UI_Store uiStore = store.gameObject.AddComponent<UI_Store>();
        uiStore.txtCoin = Label(store, "txtCoin");
        // There are four store rows to match the four skins; each skinItem holds an imgCharacter
        // image and each skinCoin its own txtCoin label, separate from the store's own txtCoin.
        // Host's click with a child name finds such an object by name among the panel's children
        // and passes it as the argument.
        for (int i = 0; i < 4; i++)
        {
            GameObject skinItem = Create("skinItem" + i, store);
            Picture(skinItem.transform, "imgCharacter");
            skinItem.AddComponent<SkinJump>();
            uiStore.skinItems.Add(skinItem);
            GameObject skinCoin = Create("skinCoin" + i, store);
            Label(skinCoin.transform, "txtCoin");
            uiStore.skinCoins.Add(skinCoin);
        }
        uiStore.ui_Main = uiMain;
        uiStore.ui_InGame = hud;
        uiStore.imgConfirm = Picture(store, "imgConfirm", Blank("BtnConfirm"));
        uiStore.txtConfirm = Label(store, "txtConfirm", "确 认");
        uiStore.txtStoreTips = Label(store, "txtStoreTips");

        UI_Scores uiScores = rank.gameObject.AddComponent<UI_Scores>();
        // Rows are numbered 1 to 10 in object names but 0 to 9 in the arrays, so names[0] is the
        // object name1.
        uiScores.imgIcons = new Image[10];
        uiScores.names = new Text[10];
        uiScores.scores = new Text[10];
        for (int i = 0; i < 10; i++)
        {
            uiScores.imgIcons[i] = Picture(rank, "imgIcon" + (i + 1));
            uiScores.names[i] = Label(rank, "name" + (i + 1));
            uiScores.scores[i] = Label(rank, "score" + (i + 1));
        }

        UI_Settings uiSettings = settings.gameObject.AddComponent<UI_Settings>();
        // The on and off buttons are the GameObjects of plain Text labels, so Host.Screen prints
        // their On and Off text.
        uiSettings.bgMusicBtnOn = Label(settings, "bgMusicBtnOn", "On").gameObject;
        uiSettings.bgMusicBtnOff = Label(settings, "bgMusicBtnOff", "Off").gameObject;
        uiSettings.soundEffectsBtnOn = Label(settings, "soundEffectsBtnOn", "On").gameObject;
        uiSettings.soundEffectsBtnOff = Label(settings, "soundEffectsBtnOff", "Off").gameObject;

        uiManager.panels[(int)PanelType.Guide].AddComponent<UI_Guide>();

        // The fade image hangs from the canvas outside every panel, so Host.Screen, which lists
        // only panel contents, never prints it; it starts fully transparent black and takes no
        // raycasts.
        UI_ScreenGradient screenGradient = Create("ScreenGradient", canvas.transform).AddComponent<UI_ScreenGradient>();
        screenGradient.imgBlack = screenGradient.gameObject.AddComponent<Image>();
        screenGradient.imgBlack.color = new Color(0, 0, 0, 0);
        screenGradient.imgBlack.raycastTarget = false;

        gameManager.ui_InGame = hud;
        gameManager.ui_Pause = uiPause;
        gameManager.ui_Tips = tips;
        gameManager.ui_Scores = uiScores;
        gameManager.ui_Setttings = uiSettings;

        //道具栏物品的预制体，放在未激活的对象下，不参与场景运行
        GameObject assets = Create("Resources", null, 0, 0, null, false);
        // Its parent is inactive, so the slot is never activeInHierarchy and searches for active
        // objects, such as Host's, skip it; it is reached through Resources under ResPrefabs/Item.
        GameObject slot = Create("Item", assets.transform, 0, 0, "UI_Item");
        UI_Item uiItem = slot.AddComponent<UI_Item>();
        uiItem.txtNum = Label(slot.transform, "txtNum");
        uiItem.imgItem = Picture(slot.transform, "imgItem");
        uiItem.sprites = Blanks("Item_Heart", "Item_HealDrug", "Item_NJump3", "Item_NJump5", "Item_NJump10");
        Resources.Register("ResPrefabs/Item", slot);
    }

    /// <summary>
    /// Level 1 uses grass only (weights 10, 20, 5, the pattern SetDifficulty uses); every entry is
    /// created, and the moving kinds travel further the larger they are and faster terrain by
    /// terrain. A tile can be generated 1 unit inside a side border, so no tile travels 1 unit.
    /// </summary>
    private static GameSettings CreateSettings()
    {
        // GameSettings fields are filled by reflection, so a new field of a non-float type is
        // created here without any change to this method.
        var settings = new GameSettings();
        string[] terrains = { "grass", "sand", "rock", "snow", "ice" };
        // Each public non-float field gets a fresh instance of its own type, and float fields are
        // skipped; Activator needs a parameterless constructor for each such type.
        foreach (FieldInfo entry in typeof(GameSettings).GetFields())
        {
            if (entry.FieldType == typeof(float))
            {
                continue;
            }
            object value = Activator.CreateInstance(entry.FieldType);
            FieldInfo distance = entry.FieldType.GetField("distance");
            // Only entry types that have a distance field are treated as tiles; the others keep
            // their newly made defaults.
            if (distance != null)
            {
                // The terrain is the first word the field name starts with, and the size is the
                // next character: snowM gives terrain 3 and M, so distance 0.6 and speed 1 + 0.25
                // * 3 = 1.75. Any size character but L or M counts as short, and a name that
                // starts with no terrain word gives index -1, so the indexing throws.
                int terrain = Array.FindIndex(terrains, t => entry.Name.StartsWith(t));
                char size = entry.Name[terrains[terrain].Length];
                distance.SetValue(value, size == 'L' ? 0.9f : size == 'M' ? 0.6f : 0.3f);
                entry.FieldType.GetField("speed").SetValue(value, 1f + 0.25f * terrain);
            }
            entry.SetValue(settings, value);
        }
        // Only the three grass entries get weights here, and only grassL gets a height range, 2 to
        // 3.
        settings.grassL.weight = 10;
        settings.grassM.weight = 20;
        settings.grassS.weight = 5;
        settings.grassL.minHeight = 2;
        settings.grassL.maxHeight = 3;
        settings.coinProbability = Consts.CoinProbability_Default;
        settings.itemProbability = 0.1f;
        settings.enemyProbability = 0.05f;
        settings.blackHoleProbability = 0.02f;
        return settings;
    }

    private static GameObject Create(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
    {
        var go = new GameObject(name);
        if (tag != null)
        {
            go.tag = tag;
        }
        // The parent is set before localPosition, so x and y are relative to it, or world
        // coordinates without one; z is always 0, and the active state is set last, after the tag.
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    private static Sprite Blank(string name, float width = 1, float height = 1)
    {
        // Sizes are in world units and default to 1 by 1; renderer bounds and unsized box
        // colliders read them.
        return new Sprite(name, new Vector2(width, height));
    }

    private static Sprite[] Blanks(params string[] names)
    {
        return Array.ConvertAll(names, n => Blank(n));
    }

    private static void Renderer(GameObject go, Sprite sprite)
    {
        go.AddComponent<SpriteRenderer>().sprite = sprite;
    }

    private static BoxCollider2D Collider(GameObject go, bool isTrigger)
    {
        // Until a size is set, the box follows the sprite already on the object, which is why
        // callers add the renderer first.
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>
    /// An inactive template with a trigger that is not a BoxCollider2D, which
    /// GameManager.AddInActiveObjectToPool would destroy.
    /// </summary>
    private static GameObject Pickup(string name, Sprite sprite)
    {
        GameObject go = Create(name, null, 0, 0, null, false);
        Renderer(go, sprite);
        go.AddComponent<CircleCollider2D>().isTrigger = true;
        return go;
    }

    private static Text Label(Transform parent, string name, string text = "")
    {
        Text label = Create(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Image Picture(Transform parent, string name, Sprite sprite = null)
    {
        Image image = Create(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }
}
