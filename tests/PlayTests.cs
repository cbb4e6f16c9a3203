/*
 * Each test builds a fresh Game, which plays through the example host with its own empty temporary
 * PlayerPrefs file. It drives the game with host commands (click, press, drag, wait, touch, land)
 * or the Game helpers built on them. It then checks the text screen the host returns, or reads
 * GameManager, AudioManager, PlayerPrefs and the engine's object list directly. To reach rare
 * cases quickly, many tests first call Play and then overwrite fields on Manager.Advance, Level or
 * PlayerInitHeight. The using declaration disposes the Game at the end of each test, so its final
 * check runs after every assertion.
 */
using System;
using System.Collections;
using System.IO;
using DG.Tweening;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each thing the game does, driven through the example host.</summary>
public class PlayTests
{
    [Fact]
    public void Start_OpensMainMenuWithSkinMusicSettingsAndClouds()
    {
        // A brand-new game with no saved data must open on the main menu with music on at full
        // volume, and IsMusicOn must already be saved as 1.
        using var game = new Game();
        string screen = game.Host.Screen();
        Assert.StartsWith("panels: Main", screen);
        Assert.Contains("player: [Luke_jump]", screen);
        Assert.Equal(Consts.BGMain, AudioManager.Instance.bgAudio.clip.name);
        Assert.True(AudioManager.Instance.bgAudio.isPlaying);
        Assert.Equal(1, AudioManager.Instance.bgAudio.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("IsMusicOn"));
        // Twenty seconds gives a cloud time to be active. A second later its x must have grown,
        // which shows clouds drift right.
        game.Run("wait 20");
        Cloud cloud = Game.Find<Cloud>();
        float x = cloud.transform.position.x;
        game.Run("wait 1");
        Assert.True(cloud.transform.position.x > x);
    }

    [Fact]
    public void Play_FadesAndOpensTheHud()
    {
        using var game = new Game();
        game.Run("click UI_Main.OnBtnPlay", "wait 0.2");
        // 0.2 s after Play, the black overlay is partly opaque, so the fade is under way. The HUD
        // is checked only after the full second.
        Assert.True(UI_ScreenGradient.Instance.imgBlack.color.a > 0);
        string screen = game.Run("wait 0.8");
        Assert.StartsWith("panels: InGame\n", screen.Replace("\r", ""));
        Assert.Contains("txtName: Luke", screen);
        Assert.Contains("imgIconInGame: [Luke_head]", screen);
        Assert.Contains("txtCoin: 0", screen);
        Assert.Contains("txtScore: 0", screen);
        Assert.Contains("hp2: [Heart]", screen);
        Assert.Contains("springFG: [SpringBar] fill 0.00", screen);
        Assert.Equal(Consts.BGInGame, AudioManager.Instance.bgAudio.clip.name);
        Assert.Equal(GameState.RUNNING, game.Manager.gameState);
    }

    [Fact]
    public void Land_StandsOnTheTileAndRecyclesTheOneLeft()
    {
        using var game = new Game();
        // Play ends with a landing, so the current tile is already the first tile above the start
        // tile.
        string screen = game.Play();
        GameObject first = game.Manager.CurrentTile;
        Assert.NotEqual(game.Manager.tile, first);
        // A standing player's centre sits 0.75 above the centre of the tile it stands on.
        Assert.Equal(first.transform.position.y + 0.75f, game.Manager.player.transform.position.y, 3);
        Assert.Contains("txtLevel: Level 1", screen);
        int pooled = game.Manager.tilePool.Count;
        game.Jump();
        Assert.False(first.activeSelf);
        Assert.Contains(first, game.Manager.tilePool);
        // The old tile is back in the pool, yet the pool's size is unchanged, so one pooled tile
        // went out again for the tile ahead.
        Assert.Equal(pooled, game.Manager.tilePool.Count);
        Assert.True(game.Manager.NextTile.activeSelf);
        Assert.True(game.Manager.NextTile.transform.position.y > game.Manager.CurrentTile.transform.position.y);
    }

    [Fact]
    public void ChargeAndJump_FillsTheSpringBarAimsAndJumps()
    {
        using var game = new Game();
        game.Play();
        // A 300-pixel horizontal drag and 0.8 s of charge give a spring bar fill of 0.54 and keep
        // the aiming arrow shown while the press is held.
        string screen = game.Run("press", "drag 300 0", "wait 0.8");
        Assert.True(game.Player.jumpDir.activeSelf);
        Assert.Contains("springFG: [SpringBar] fill 0.54", screen);
        game.Run("release");
        Assert.False(game.Player.jumpDir.activeSelf);
        Vector2 velocity = game.Manager.player.GetComponent<Rigidbody2D>().velocity;
        // The expected direction is (3.125 × 0.1, 1.5) = (0.3125, 1.5) normalised, whose x is
        // about 0.3125 / 1.532 ≈ 0.204.
        Vector2 aim = new Vector2(3.125f * 0.1f, 1.5f).normalized;
        // The charge is read back as speed over 15, so 0.833 means a launch speed of about 12.5.
        float charge = velocity.magnitude / 15;
        Assert.Equal(0.833f, charge, 2);
        Assert.Equal(aim.x, velocity.normalized.x, 3);
        Assert.Equal(Consts.UIJump, AudioManager.Instance.uiAudio.clip.name);
        Assert.False(game.Player.IsOnTile);
        // A second press and release while airborne must not relaunch: the vertical velocity stays
        // exactly what the first jump left.
        game.Run("press", "wait 0.5", "release");
        Assert.Equal(velocity.y, game.Manager.player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.False(game.Player.jumpDir.activeSelf);
        // A rising player passes up through every tile, the start tile included.
        Assert.DoesNotContain(Engine.Objects.Where(o => o.tag == "Tile").SelectMany(o => o.GetComponents<BoxCollider2D>()), c => c.enabled);
    }

    [Fact]
    public void Climb_ScoresMetresLevelsUpAndTheCameraFollows()
    {
        using var game = new Game();
        game.Play();
        float cameraY = Camera.main.transform.position.y;
        // ClimbTo stops at the first height of at least 100. The extra jump makes sure the
        // level-up is reached and shown.
        game.ClimbTo(100);
        game.Jump();
        string screen = game.Host.Screen();
        // The height is shown with the 米 suffix, and the score is the height's whole part, e.g.
        // 101.7 gives 101.
        Assert.Contains($"txtHeight: {game.Manager.Height}米", screen);
        Assert.Equal((int)Mathf.Floor(game.Manager.Height), game.Manager.Score);
        Assert.Equal(2, game.Manager.Level);
        Assert.Equal(0, game.Manager.Advance.grassM.weight);
        Assert.Equal(20, game.Manager.Advance.sandM.weight);
        // The camera follows the climb by more than 90 units, and the floor is kept 11 below it.
        Assert.True(Camera.main.transform.position.y > cameraY + 90);
        Assert.Equal(Camera.main.transform.position.y - 11, game.Manager.floor.transform.position.y, 3);
    }

    [Fact]
    public void Coins_AppearFromTenMetresAndAreCollected()
    {
        using var game = new Game();
        game.Play();
        // A coin chance of 1 puts a coin on every new tile once coins are allowed, which per the
        // name starts at ten metres.
        game.Manager.Advance.coinProbability = 1;
        game.ClimbTo(10);
        game.Jump();
        Coin coin = Game.Find<Coin>();
        // The coin floats one unit above the centre of the tile ahead.
        Assert.Equal(game.Manager.NextTile.transform.position.y + 1, coin.transform.position.y, 3);
        int score = game.Manager.Score;
        string screen = game.Run("touch Coin");
        Assert.Contains("txtCoin: 1", screen);
        // One pickup counts as one coin on the HUD and adds 10 to the score.
        Assert.Equal(score + 10, game.Manager.Score);
        Assert.False(coin.gameObject.activeSelf);
        Assert.Contains(coin.gameObject, game.Manager.coinPool);
        Assert.Equal(Consts.UICoinPickUp, AudioManager.Instance.uiAudio.clip.name);
    }

    [Fact]
    public void Items_GoToTheItemsBarAndAreUsed()
    {
        using var game = new Game();
        game.Play();
        game.Manager.Advance.itemProbability = 1;
        game.ClimbTo(100);
        game.Jump();
        // Items are random in type and position, so the loop keeps jumping and touching items
        // until an active items-bar slot exists.
        while (Engine.Objects.All(o => o.GetComponent<UI_Item>() == null || !o.activeInHierarchy))
        {
            game.Jump();
            game.Run("touch Item");
        }
        UI_Item slot = Game.Find<UI_Item>();
        string screen = game.Host.Screen();
        Assert.Contains("txtNum: × 1", screen);
        Assert.Contains("txtItem: 捡到", screen);
        game.Run("click UI_Item.ClickItem");
        if (slot.ItemType == 1) Assert.Equal(3, game.Manager.Hp);
        else Assert.Equal(new[] { 0, 0, 3, 5, 10 }[slot.ItemType], game.LandEachArc());
        game.Run("wait 0.1");
        // A tenth of a second after use, the used slot must be gone.
        Assert.False(slot);
    }

    [Fact]
    public void Skill_ChargesForTwentySecondsThenLukeJumpsTenTimes()
    {
        using var game = new Game();
        game.Play();
        // ChargeSkill holds for 20.5 s, just past the twenty seconds the skill needs. The short
        // wait then lets the skill icon appear.
        game.ChargeSkill();
        string screen = game.Run("wait 0.1");
        Assert.Contains("imgSkill: [Skill_NJump]", screen);
        screen = game.Run("click UI_InGame.OnBtnSkill");
        Assert.Contains("txtSkill: 技能效果: 十连跳！", screen);
        // Using the skill hides its button until it charges again, and one use gives exactly ten
        // landed arcs.
        Assert.False(game.Manager.ui_InGame.skillBtn.activeSelf);
        Assert.Equal(10, game.LandEachArc());
        screen = game.Run("wait 1");
        Assert.DoesNotContain("txtSkill", screen);
    }

    [Fact]
    public void BlackHole_FlipsTheWorld()
    {
        using var game = new Game();
        game.Play();
        // A black-hole chance of 1 places one on the next tile once past ten metres. Touching it
        // leaves the world flipped, with InBlackHole at -1.
        game.Manager.Advance.blackHoleProbability = 1;
        game.ClimbTo(10);
        game.Jump();
        game.Run("touch BlackHole", "wait 1");
        Assert.Equal(-1, game.Player.InBlackHole);
        // After the flip, the player sits one unit above the current tile's centre.
        Assert.Equal(game.Manager.CurrentTile.transform.position.y + 1, game.Manager.player.transform.position.y, 3);
        Assert.Equal("BG_ReversedWorld", game.Manager.background.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(Consts.BGInGame_BlackHole, AudioManager.Instance.bgAudio.clip.name);
        // Entering the black hole sets the coin chance to 0.75, whatever it was before.
        Assert.Equal(0.75f, game.Manager.Advance.coinProbability);
        Assert.Contains("txtTips: " + Consts.TIPSBlackHole, game.Host.Screen());
        game.Run("land", "press", "drag 300 0", "release");
        // In the flipped world, a rightward drag launches the player to the left.
        Assert.True(game.Manager.player.GetComponent<Rigidbody2D>().velocity.x < 0);
    }

    [Fact]
    public void Enemies_PatrolFromAThousandMetresAndHurt()
    {
        using var game = new Game();
        game.Play();
        game.Manager.Advance.enemyProbability = 1;
        // Moving the start reference down by 1000 makes the very next jump count as over a
        // thousand metres, where enemies can appear.
        game.Manager.PlayerInitHeight -= 1000;
        game.Jump();
        Enemy enemy = Game.Find<Enemy>();
        float startX = enemy.transform.position.x, scale = enemy.transform.localScale.x;
        game.Run("wait 0.5");
        // A patrolling enemy first walks left.
        Assert.True(enemy.transform.position.x < startX);
        // Up to 600 frames (ten seconds at 60 fps) are stepped until the enemy turns, which shows
        // as its x scale changing sign.
        for (int frame = 0; frame < 600 && enemy.transform.localScale.x == scale; frame++) game.Host.Wait(1 / 60f);
        Assert.Equal(-scale, enemy.transform.localScale.x);
        float distance = enemy.Distance[int.Parse(enemy.name)];
        // The enemy's name is the index of its patrol distance, and it turns once it has gone that
        // far left, checked to the nearest unit.
        Assert.Equal(startX - distance, enemy.transform.position.x, 0);
        game.Run("touch Enemy");
        Assert.Equal(2, game.Manager.Hp);
    }

    [Fact]
    public void Lava_RisesAtLevelThirteenAndKills()
    {
        using var game = new Game();
        game.Play();
        // Setting Level to 13 directly skips the climb. The tenth of a second lets the lava and
        // its tip start.
        game.Manager.Level = 13;
        string screen = game.Run("wait 0.1");
        GameObject lava = Engine.Objects.First(o => o.tag == "Lava");
        float y = lava.transform.position.y;
        // The lava starts 41 below the camera, and the music's pitch rises to 1.2 with it.
        Assert.Equal(Camera.main.transform.position.y - 41, y, 0);
        Assert.Contains("txtTips: " + Consts.TIPSLava, screen);
        Assert.Equal(1.2f, AudioManager.Instance.bgAudio.pitch, 3);
        game.Run("wait 21");
        // After 21 s the lava has risen more than 10 units and the pitch has reached 1.3.
        Assert.True(lava.transform.position.y > y + 10);
        Assert.Equal(1.3f, AudioManager.Instance.bgAudio.pitch, 3);
        // Touching the lava empties all hearts at once and ends the game.
        game.Run("touch Lava", "wait 1");
        Assert.Equal(0, game.Manager.Hp);
        Assert.StartsWith("panels: GameOver", game.Host.Screen());
    }

    [Fact]
    public void HurtAndDeath_CostsHeartsThenEndsTheGame()
    {
        using var game = new Game();
        game.Play();
        game.Jump();
        game.Manager.Coin = 7;
        // A fall onto the floor costs one heart, removes the hp2 icon and puts the player back one
        // unit above the current tile.
        string screen = game.Run("touch Floor");
        Assert.Equal(2, game.Manager.Hp);
        Assert.DoesNotContain("hp2:", screen);
        Assert.Equal(game.Manager.CurrentTile.transform.position.y + 1, game.Manager.player.transform.position.y, 3);
        Assert.True(game.Manager.Die);
        // While Die is true the floor is hidden. Waiting 2.1 s clears Die, restores the floor and
        // sets the player's colour back to white.
        Assert.False(game.Manager.floor.activeSelf);
        game.Run("wait 2.1");
        Assert.False(game.Manager.Die);
        Assert.True(game.Manager.floor.activeSelf);
        Assert.Equal(Color.white, game.Manager.player.GetComponent<SpriteRenderer>().color);
        // The second and third falls end the game, and one iTween is then running on the camera.
        game.Run("touch Floor", "wait 2", "touch Floor");
        Assert.Equal(GameState.GAMEOVER, game.Manager.gameState);
        Assert.Single(Camera.main.gameObject.GetComponents<iTween>());
        Assert.True(game.Manager.ui_InGame.white.activeSelf);
        // At game over the run's 7 coins are added to the saved total, which starts at 0 here.
        Assert.Equal(7, PlayerPrefs.GetInt("Coin"));
        // The game-over panel opens between 0.6 and 0.8 s after the last fall. Best is 0 because
        // nothing had been saved before this run.
        Assert.StartsWith("panels: InGame", game.Run("wait 0.6"));
        screen = game.Run("wait 0.2");
        Assert.StartsWith("panels: GameOver", screen);
        Assert.Contains("txtBest: 0", screen);
        Assert.Contains("txtScore: " + game.Manager.Score, screen);
        Assert.True(AudioManager.Instance.bgAudio.pitch < 0.6f);
    }

    [Fact]
    public void Revive_TakesCoinsOrSaysNotEnough()
    {
        using var game = new Game();
        game.Play();
        // The saved 120 plus the run's 5 gives 125 at game over. Paying the revive cost of 50
        // leaves 75.
        Game.Save("Coin", 120);
        game.Manager.Coin = 5;
        game.Die();
        string screen = game.Run("click UI_GameOver.OnBtnRevive");
        Assert.StartsWith("panels: GameOver Revive", screen);
        Assert.Contains("txtReviveCosts: 50 金币", screen);
        screen = game.Run("click UI_Revive.OnBtnConfirm");
        Assert.StartsWith("panels: InGame", screen);
        Assert.Equal(75, PlayerPrefs.GetInt("Coin"));
        // A revive restores all three hearts and resumes the run.
        Assert.Equal(3, game.Manager.Hp);
        Assert.Equal(GameState.RUNNING, game.Manager.gameState);
        game.Run("wait 2");
        game.Die();
        game.Run("click UI_GameOver.OnBtnRevive");
        // The second revive fails with the cannot-buy tip, which is gone again within four
        // seconds.
        screen = game.Run("click UI_Revive.OnBtnConfirm", "wait 0.1");
        Assert.Contains("txtReviveTips: " + Consts.TIPSReviveCannotBuy, screen);
        // The run's coins were added at the first game over and are not added again.
        Assert.Equal(75, PlayerPrefs.GetInt("Coin"));
        Assert.DoesNotContain("txtReviveTips", game.Run("wait 4"));
        // Cancel closes only the revive panel, leaving the game-over panel alone on screen.
        Assert.StartsWith("panels: GameOver\n", game.Run("click UI_Revive.OnBtnCancel").Replace("\r", ""));
    }

    [Fact]
    public void BackToMenu_SavesTheBoardAndReloads()
    {
        using var game = new Game();
        game.Play();
        game.Jump();
        game.Jump();
        int score = game.Manager.Score;
        game.Die();
        GameManager before = game.Manager;
        // Back from game over reloads the scene, so Manager must be a new GameManager instance.
        string screen = game.Run("click UI_GameOver.OnBtnBack");
        Assert.StartsWith("panels: Main", screen);
        Assert.NotSame(before, game.Manager);
        // Going back saves the run as the best score and as ranking row 1, with skin icon 0 and
        // the name Luke.
        Assert.Equal(score, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(score, PlayerPrefs.GetInt("BestScore_1"));
        Assert.Equal(0, PlayerPrefs.GetInt("BestScore_1_Icon"));
        Assert.Equal("Luke", PlayerPrefs.GetString("BestScore_1_Name"));
    }

    [Fact]
    public void Pause_StopsTimeAndResumesOrGoesBack()
    {
        using var game = new Game();
        game.Play();
        game.Manager.Coin = 3;
        string screen = game.Run("click UI_InGame.OnBtnPause");
        Assert.StartsWith("panels: InGame Pause", screen);
        Assert.Contains("imgIconPause: [Luke_head]", screen);
        // Pausing sets timeScale to 0, so a second of waiting moves neither Time.time nor the
        // lava.
        Assert.Equal(0, Time.timeScale);
        float time = Time.time;
        Vector3 lava = Engine.Objects.First(o => o.tag == "Lava").transform.position;
        game.Run("wait 1");
        Assert.Equal(time, Time.time);
        Assert.Equal(lava.x, Engine.Objects.First(o => o.tag == "Lava").transform.position.x);
        screen = game.Run("click UI_Pause.OnBtnReturn");
        Assert.StartsWith("panels: InGame\n", screen.Replace("\r", ""));
        Assert.Contains("txtCoin: 3", screen);
        Assert.Equal(GameState.RUNNING, game.Manager.gameState);
        Assert.Equal(1, Time.timeScale);
        // Going back to the menu from pause must leave timeScale at 1 again.
        screen = game.Run("click UI_InGame.OnBtnPause", "click UI_Pause.OnBtnBack");
        Assert.StartsWith("panels: Main", screen);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Store_BuysThenSelectsASkin()
    {
        using var game = new Game();
        Game.Save("Coin", 250);
        string screen = game.Run("click UI_Main.OnBtnStore");
        Assert.StartsWith("panels: Main Store", screen);
        Assert.Contains("txtCoin: 250", screen);
        // The store screen shows the saved 250 coins and the 200 for sale.
        Assert.Contains("txtCoin: 200", screen);
        // Skin 0 shows no coin label.
        Assert.False(Game.Find<UI_Store>().skinCoins[0].activeSelf);
        screen = game.Run("click UI_Store.OnBtnClick 2", "wait 0.1");
        // Choosing skin 2 starts an iTween on that item only.
        Assert.Single(Game.Find<UI_Store>().skinItems[2].GetComponents<iTween>());
        Assert.Empty(Game.Find<UI_Store>().skinItems[1].GetComponents<iTween>());
        Assert.Contains("txtStoreTips: " + Consts.TIPSStoreCharacter3, screen);
        Assert.Contains("txtConfirm: 购 买", screen);
        screen = game.Run("click UI_Store.OnBtnConfirm", "wait 0.1");
        // Buying skin 2 takes 200 of the 250 coins, leaving 50. The confirm button then reads 确 认
        // (confirm) instead of 购 买 (buy).
        Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
        Assert.Contains("txtStoreTips: " + Consts.TIPSStoreBuy, screen);
        Assert.Contains("txtConfirm: 确 认", screen);
        // The second confirm selects the skin: it is saved, it becomes the skill type, and it
        // changes the menu picture, the idle sprite and the HUD icon.
        screen = game.Run("click UI_Store.OnBtnConfirm");
        Assert.StartsWith("panels: Main\n", screen.Replace("\r", ""));
        Assert.Contains("player: [Jack_jump]", screen);
        Assert.Equal(2, PlayerPrefs.GetInt("selectSkin"));
        Assert.Equal(2, game.Manager.SkillType);
        Assert.Equal("Jack_idle0", game.Manager.player.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("imgIconInGame: [Jack_head]", game.Run("click UI_Main.OnBtnPlay", "wait 1"));
    }

    [Fact]
    public void Scores_ShowsTheSavedRows()
    {
        using var game = new Game();
        // Row 1 is filled with icon 1 and the name Percy. Its icon is that name's head sprite.
        Game.Save("BestScore_1", 30);
        Game.Save("BestScore_1_Icon", 1);
        PlayerPrefs.SetString("BestScore_1_Name", "Percy");
        string screen = game.Run("click UI_Main.OnBtnScores");
        Assert.StartsWith("panels: Main Rank", screen);
        Assert.Contains("imgIcon1: [Percy_head]", screen);
        Assert.Contains("name1: Percy", screen);
        Assert.Contains("score1: 30", screen);
        // Row 2 has no saved score, so its icon is hidden and its score text is empty.
        Assert.DoesNotContain("imgIcon2", screen);
        Assert.Contains("score2: \n", screen.Replace("\r", ""));
        // A row hidden on first show gets its icon once a run saves a score there.
        game.Run("click UI_Scores.OnBtnBack");
        game.Play();
        game.Jump();
        game.Die();
        // SaveData is called directly, after a run that ended with a score, to fill row 2.
        game.Manager.SaveData();
        Assert.True(game.Manager.ui_Scores.imgIcons[1].gameObject.activeSelf);
    }

    [Fact]
    public void Settings_SwitchSaveAndRestore()
    {
        using var game = new Game();
        game.Run("click UI_Main.OnBtnSettings");
        // Switching music and sound effects off greys the On buttons, clears the Off labels' tint,
        // mutes both sources and saves IsMusicOn as 0.
        string screen = game.Run("click UI_Settings.OnBtnMusic_Off", "click UI_Settings.OnBtnSoundEffects_Off");
        Assert.Contains("bgMusicBtnOn: On RGBA(0.50, 0.50, 0.50, 1.00)", screen);
        Assert.Contains("bgMusicBtnOff: Off\n", screen.Replace("\r", ""));
        Assert.Equal(0, AudioManager.Instance.bgAudio.volume);
        Assert.Equal(0, AudioManager.Instance.uiAudio.volume);
        Assert.Equal(0, PlayerPrefs.GetInt("IsMusicOn"));
        // A second Game on the same prefs file must start muted with the grey button, which shows
        // the settings survive a restart.
        using var again = new Game(game.PrefsPath);
        Assert.Equal(0, AudioManager.Instance.bgAudio.volume);
        Assert.Equal(0, AudioManager.Instance.uiAudio.volume);
        Assert.Contains("soundEffectsBtnOn: On RGBA(0.50, 0.50, 0.50, 1.00)", again.Run("click UI_Main.OnBtnSettings"));
        // The share button only writes to the console, so Console.Out is captured. The finally
        // block restores it even if the click throws.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { again.Run("click UI_Settings.OnBtnShare"); }
        finally { Console.SetOut(console); }
        Assert.Contains("OnBtnShare", log.ToString());
    }

    [Fact]
    public void Guide_OpensAndCloses()
    {
        using var game = new Game();
        Assert.StartsWith("panels: Main Guide", game.Run("click UI_Main.OnBtnGuide"));
        Assert.StartsWith("panels: Main\n", game.Run("click UI_Guide.OnBtnBack").Replace("\r", ""));
    }

    [Fact]
    public void Scenery_MovesAndAnimates()
    {
        using var game = new Game();
        Transform lava = Engine.Objects.First(o => o.tag == "Lava").transform;
        Transform picture = Game.Find<UI_Main>().player.transform;
        float lavaX = lava.position.x, pictureY = picture.position.y;
        // In a quarter second the lava drifts, but by no more than 0.1, while the menu picture
        // rises more than 10.
        game.Run("wait 0.25");
        Assert.NotEqual(lavaX, lava.position.x);
        Assert.True(Math.Abs(lava.position.x - lavaX) <= 0.1f);
        Assert.True(picture.position.y > pictureY + 10);
        // The background's x scale is the camera's visible width over 12. For example,
        // orthographicSize 5 at 16:9 gives 5 × 2 × 16 / 9 / 12 ≈ 1.48.
        Assert.Equal(Camera.main.orthographicSize * 2 * Screen.width / Screen.height / 12, game.Manager.background.transform.localScale.x, 3);
        game.Run("wait 3.9");
        // After about 4.15 s every burst particle system holds exactly two particles.
        Assert.All(Game.Find<BurstController>().particleSystems, p => Assert.Equal(2, p.particleCount));
        game.Play();
        // Thirty frames at 60 fps, half a second, must show both idle sprites, so the idle
        // animation is cycling.
        var frames = Enumerable.Range(0, 30).Select(_ => { game.Host.Wait(1 / 60f); return game.Manager.player.GetComponent<SpriteRenderer>().sprite.name; }).ToList();
        Assert.Contains("Luke_idle0", frames);
        Assert.Contains("Luke_idle1", frames);
        game.Run("press", "release", "wait 0.3");
        // The output length is recorded first, so only what the show command prints is searched.
        int shown = game.Output.GetStringBuilder().Length;
        game.Host.Execute("show SpriteRenderer Player");
        Assert.Contains("sprite = Luke_jump", game.Output.ToString().Substring(shown));
    }

    [Fact]
    public void DOTweenInstruction_HoldsACoroutineUntilTheTweenCompletes()
    {
        using var game = new Game();
        Tween fade = game.Manager.background.GetComponent<SpriteRenderer>().DOFade(0, 1);
        bool done = false;
        IEnumerator Wait()
        {
            // The coroutine must stay on this yield until the one-second fade completes. It is
            // still waiting at 0.9 s and done by 1.1 s, with alpha at 0.
            yield return new DOTweenCYInstruction.WaitForCompletion(fade);
            done = true;
        }
        game.Manager.StartCoroutine(Wait());
        game.Run("wait 0.9");
        Assert.False(done);
        game.Run("wait 0.2");
        Assert.True(done);
        Assert.Equal(0, game.Manager.background.GetComponent<SpriteRenderer>().color.a);
    }
}
