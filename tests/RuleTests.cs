/*
 * Checks the game's rules, scoring and failure paths end to end. Each test builds a fresh Game,
 * sets state through PlayerPrefs, game settings or manager fields, drives play with scripted input
 * such as "press", "wait" and "click", and then reads the results back from the manager, the saved
 * prefs or the rendered screen text. Game.After runs its setup before the game starts, so saved
 * values are already in place when it loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that play rests on.</summary>
public class RuleTests
{
    /// <summary>
    /// Tests identify a tile's type by parsing its object name as an integer, so a tile whose name
    /// is not numeric throws here.
    /// </summary>
    static int TileType(GameObject tile) => int.Parse(tile.name);

    [Fact]
    public void SetDifficulty_RaisesOneLevelEachHundredMetresUpToThirteenWithItsTileMix()
    {
        using var game = new Game();
        game.Play();
        int[][] mixes =
        {
            new[] { 3, 4, 5 }, new[] { 6, 7, 8 }, new[] { 9, 10, 11, 12, 21, 22 }, new[] { 13, 14, 15, 16, 23, 24 },
            new[] { 17, 18, 19, 20, 25, 26 }, new[] { 27, 28, 29 }, new[] { 30, 31, 32 }, new[] { 33, 34, 35 },
            Enumerable.Range(36, 12).ToArray(), Enumerable.Range(0, 48).ToArray(),
        };
        // Each pass lowers PlayerInitHeight by 100, so the next jump counts as 100 more metres
        // climbed. The level must stop at 13, and passes 13 and 14 check that cap. Only levels 2
        // to 11 have an entry in mixes, indexed as level minus 2, and the last entry, level 11,
        // allows every type from 0 to 47.
        for (int level = 2; level <= 14; level++)
        {
            game.Manager.PlayerInitHeight -= 100;
            game.Jump();
            Assert.Equal(System.Math.Min(level, 13), game.Manager.Level);
            if (level <= 11) Assert.Contains(TileType(game.Manager.NextTile), mixes[level - 2]);
        }
        // The settings reached at the top level are an enemy probability of 0.12 and a grassM
        // weight of 20.
        Assert.Equal(0.12f, game.Manager.Advance.enemyProbability);
        Assert.Equal(20, game.Manager.Advance.grassM.weight);
    }

    [Fact]
    public void TileWeights_PickOnlyTypesWithWeightIncludingTheLastBand()
    {
        using var game = new Game();
        game.Play();
        // With grass weights removed, iceS_MovingHorizontally is the only type with weight, so the
        // pick must land on 47, the last band. This checks that the top of the weight range is
        // reachable.
        GameSettings settings = game.WithoutGrass();
        settings.iceS_MovingHorizontally.weight = 1;
        game.Jump();
        Assert.Equal(47, TileType(game.Manager.NextTile));
        settings.iceS_MovingHorizontally.weight = 0;
        // With sandM and rockL both at weight 1, all 12 picks must be type 4 or 6, and each type
        // must appear at least once.
        settings.sandM.weight = settings.rockL.weight = 1;
        var types = Enumerable.Range(0, 12).Select(_ => { game.Jump(); return TileType(game.Manager.NextTile); }).ToList();
        Assert.All(types, t => Assert.Contains(t, new[] { 4, 6 }));
        Assert.Contains(4, types);
        Assert.Contains(6, types);
    }

    [Fact]
    public void GrassMovingTiles_MoveByTheGrassSettings()
    {
        using var game = new Game();
        game.Play();
        GameSettings settings = game.WithoutGrass();
        settings.grassL_MovingHorizontally.weight = 1;
        game.Run("press", "release", "land");
        Transform tile = game.Manager.NextTile.transform;
        float x = tile.position.x;
        game.Run("wait 0.3");
        // After 0.3 s the tile must have moved left by 0.3 times the grass speed, checked to one
        // decimal place. The speeds must differ from the snow ones, or the test could not tell
        // which settings were used.
        Assert.Equal(x - 0.3f * settings.grassL_MovingHorizontally.speed, tile.position.x, 1);
        Assert.NotEqual(settings.snowL_MovingHorizontally.speed, settings.grassL_MovingHorizontally.speed);
    }

    [Fact]
    public void SaveData_PlacesScoresOnTheTenPlaceBoardAndKeepsTheBest()
    {
        using var game = Game.After(() =>
        {
            // Seeds the board with 100, 90 and so on down to 10 under the names P1 to P10.
            for (int i = 1; i <= 10; i++)
            {
                Game.Save("BestScore_" + i, 110 - 10 * i);
                PlayerPrefs.SetString("BestScore_" + i + "_Name", "P" + i);
            }
            Game.Save("BestScore", 100);
        });
        game.Play();
        game.Manager.Score = 55;
        // A score of 55 goes into place 6. The scores 50 to 20 and their names shift down one
        // place, and 10 drops off the board.
        game.Manager.SaveData();
        Assert.Equal(new[] { 100, 90, 80, 70, 60, 55, 50, 40, 30, 20 }, Enumerable.Range(1, 10).Select(i => PlayerPrefs.GetInt("BestScore_" + i)));
        Assert.Equal("Luke", PlayerPrefs.GetString("BestScore_6_Name"));
        Assert.Equal("P6", PlayerPrefs.GetString("BestScore_7_Name"));
        Assert.Equal(100, PlayerPrefs.GetInt("BestScore"));
        game.Manager.Score = 90;
        // A score of 90 ties the existing 90 and goes above it at place 2. The old 90 moves to
        // place 3, and place 10 becomes 30.
        game.Manager.SaveData();
        Assert.Equal("Luke", PlayerPrefs.GetString("BestScore_2_Name"));
        Assert.Equal("P2", PlayerPrefs.GetString("BestScore_3_Name"));
        Assert.Equal(30, PlayerPrefs.GetInt("BestScore_10"));
        game.Manager.Score = 150;
        // A score of 150 beats the best, so it replaces BestScore and takes place 1.
        game.Manager.SaveData();
        Assert.Equal(150, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(150, PlayerPrefs.GetInt("BestScore_1"));
    }

    [Fact]
    public void Revive_CostsFiftyThenHundredThenTwoHundredAndAtMostThreeTimes()
    {
        using var game = new Game();
        game.Play();
        Game.Save("Coin", 1000);
        int coins = 1000;
        // Each revive must show its cost and then deduct it. The costs are 50, 100 and 200, so the
        // balance goes 1000, 950, 850, 650.
        foreach (int cost in new[] { 50, 100, 200 })
        {
            game.Die();
            Assert.Contains($"txtReviveCosts: {cost} 金币", game.Run("click UI_GameOver.OnBtnRevive"));
            game.Run("click UI_Revive.OnBtnConfirm", "wait 2");
            Assert.Equal(coins -= cost, PlayerPrefs.GetInt("Coin"));
        }
        // A fourth death must show the cannot-revive tip with no upgrade text. Confirming stays on
        // GameOver, the coins stay at 650 and Hp stays at 0.
        game.Die();
        string screen = game.Run("click UI_GameOver.OnBtnRevive");
        Assert.Contains("txtReviveCosts: " + Consts.TIPSReviveCannotRevive, screen);
        Assert.DoesNotContain("txtReviveUp", screen);
        Assert.StartsWith("panels: GameOver\n", game.Run("click UI_Revive.OnBtnConfirm").Replace("\r", ""));
        Assert.Equal(650, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(0, game.Manager.Hp);
    }

    [Fact]
    public void Store_RefusesTooFewCoinsAndSellsForExactlyThePrice()
    {
        using var game = new Game();
        Game.Save("Coin", 99);
        // 99 coins is one short of the 100 price. The purchase must be refused, show a tip that is
        // gone within 4 s, and leave both the coins and the lock unchanged.
        game.Run("click UI_Main.OnBtnStore", "click UI_Store.OnBtnClick 1");
        string screen = game.Run("click UI_Store.OnBtnConfirm", "wait 0.1");
        Assert.Contains("txtStoreTips: " + Consts.TIPSStoreCannotBuy, screen);
        Assert.Equal(0, PlayerPrefs.GetInt("isSkin1UnLocked"));
        Assert.Equal(99, PlayerPrefs.GetInt("Coin"));
        Assert.DoesNotContain("txtStoreTips", game.Run("wait 4"));
        // Exactly 100 coins buys skin 1, leaves the balance at 0 and hides that skin's coin icon.
        Game.Save("Coin", 100);
        game.Run("click UI_Store.OnBtnConfirm");
        Assert.Equal(1, PlayerPrefs.GetInt("isSkin1UnLocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        Assert.False(Game.Find<UI_Store>().skinCoins[1].activeSelf);
    }

    [Fact]
    public void Hp_DropAboveZeroStartsTheReviveCountdownAndHealIsCappedAtThree()
    {
        using var game = new Game();
        game.Play();
        // Touching the floor costs one of the 3 hp and starts a countdown of about 2 s.
        game.Run("touch Floor");
        Assert.Equal(2, game.Manager.Hp);
        Assert.Equal(2, game.Manager.reviveCounter, 1);
        game.Run("wait 2.1");
        // After the countdown, healing 2 from 2 hp gives 3, not 4.
        game.Manager.Heal(2);
        Assert.Equal(3, game.Manager.Hp);
        Assert.False(game.Manager.Die);
        // Setting Hp to 0 directly must not mark the player dead or show the hp0 text.
        game.Manager.Hp = 0;
        Assert.False(game.Manager.Die);
        Assert.DoesNotContain("hp0", game.Host.Screen());
    }

    [Fact]
    public void Hurt_BySideBorderButNotByTheFloorDuringAnNJump()
    {
        using var game = new Game();
        game.Play();
        // During an NJump, touching the floor must not cost hp.
        game.Manager.NJump(3);
        game.Run("touch Floor");
        Assert.Equal(3, game.Manager.Hp);
        game.LandEachArc();
        // Once every arc has landed, a player 0.5 past the right border loses one hp and is moved
        // back onto the current tile's x position.
        game.Manager.player.transform.position = new Vector3(game.Manager.RightBorder + 0.5f, game.Manager.player.transform.position.y);
        game.Run("wait 0.1");
        Assert.Equal(2, game.Manager.Hp);
        Assert.Equal(game.Manager.CurrentTile.transform.position.x, game.Manager.player.transform.position.x, 3);
    }

    [Fact]
    public void Charge_IsCappedAtOneAndAHalfSecondsAndLeavingTheScreenReleases()
    {
        using var game = new Game();
        game.Play();
        Rigidbody2D body = game.Manager.player.GetComponent<Rigidbody2D>();
        // Holding for 3 s must give the same launch speed, 22.5, as the charge cap of 1.5 s.
        game.Run("press", "wait 3", "release");
        Assert.Equal(22.5f, body.velocity.magnitude, 3);
        game.Run("land");
        body.velocity = Vector2.zero;
        // Dragging off screen while charging must launch the jump, giving a positive x velocity,
        // even though no mouse-up is reported.
        game.Run("press", "wait 0.5", "drag 2000 0");
        Assert.True(body.velocity.x > 0);
        Assert.False(Input.GetMouseButtonUp(0));
    }

    [Fact]
    public void SlipperyTiles_SetTheLandingSpeedWithinTheirLimits()
    {
        using var game = new Game();
        game.Play();
        GameSettings settings = game.WithoutGrass();
        settings.snowL.weight = 1;
        game.Jump();
        Rigidbody2D body = game.Manager.player.GetComponent<Rigidbody2D>();
        Vector2 LandAt(float vx)
        {
            body.velocity = new Vector2(vx, -3);
            game.Host.Land();
            game.Host.Wait(0.5f);
            return body.velocity;
        }
        // The snow pairs fit a boost of 2 in the direction of travel: 2 becomes 4, 3 becomes 5,
        // and -0.5 becomes -1.5.
        Assert.Equal(new Vector2(4, 0), LandAt(2));
        Assert.Equal(new Vector2(5, 0), LandAt(3));
        Assert.Equal(new Vector2(-1.5f, 0), LandAt(-0.5f));
        settings.snowL.weight = 0;
        settings.iceL.weight = 1;
        // The ice pairs fit a boost of 4 in the direction of travel: 2 becomes 6, 3 becomes 7, and
        // 0.5 becomes 2.5. A landing at 0 stays at 0.
        Assert.Equal(new Vector2(0, 0), LandAt(0));
        Assert.Equal(new Vector2(6, 0), LandAt(2));
        Assert.Equal(new Vector2(7, 0), LandAt(3));
        Assert.Equal(new Vector2(2.5f, 0), LandAt(0.5f));
        settings.iceL.weight = 0;
        settings.rockL.weight = 1;
        // Only the second rock landing is checked, and it must stop the player completely.
        LandAt(1);
        Assert.Equal(Vector2.zero, LandAt(1));
    }

    [Fact]
    public void Quicksand_HalfFadesWhenSteppedOnAndIsRecycledWhenLeft()
    {
        using var game = new Game();
        game.Play();
        GameSettings settings = game.WithoutGrass();
        settings.quicksandL.weight = 1;
        // After two jumps the player stands on the quicksand, type 27. It must be at half alpha
        // and show its tip.
        game.Jump();
        game.Jump();
        GameObject quicksand = game.Manager.CurrentTile;
        Assert.Equal(27, TileType(quicksand));
        Assert.Equal(0.5f, quicksand.GetComponent<SpriteRenderer>().color.a, 3);
        Assert.Contains("txtTips: " + Consts.TIPSQuicksandTile, game.Host.Screen());
        // Touching the floor while on quicksand puts the player 1 unit above the next tile.
        game.Run("touch Floor");
        Assert.Equal(game.Manager.NextTile.transform.position.y + 1, game.Manager.player.transform.position.y, 3);
        game.Run("wait 2");
        int pooled = game.Manager.tilePool.Count;
        // Leaving the quicksand deactivates it and returns it to the pool. The pool count stays
        // the same because a spawn takes a tile out as this one goes back in.
        game.Jump();
        Assert.False(quicksand.activeSelf);
        Assert.Contains(quicksand, game.Manager.tilePool);
        Assert.Equal(pooled, game.Manager.tilePool.Count);
    }

    [Fact]
    public void Pools_TakeBackCoinsBelowTheFloorAndReuseThem()
    {
        using var game = new Game();
        game.Play();
        // A coin probability of 1 puts a coin on every tile, so the coin pool is exercised
        // quickly.
        game.Manager.Advance.coinProbability = 1;
        game.ClimbTo(10);
        game.Jump();
        Coin first = Game.Find<Coin>();
        game.Run("touch Coin");
        Assert.Contains(first.gameObject, game.Manager.coinPool);
        // A collected coin must go into the pool and be reused within 12 jumps.
        for (int i = 0; i < 12 && !first.gameObject.activeSelf; i++) game.Jump();
        Assert.True(first.gameObject.activeSelf);
        var active = Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Coin>() != null).ToList();
        // Active coins must sit no more than 1 unit below the floor, and the pooled and active
        // coins together must total 10.
        Assert.All(active, coin => Assert.True(coin.transform.position.y + 1 >= game.Manager.floor.transform.position.y));
        Assert.Equal(10, game.Manager.coinPool.Count + active.Count);
    }

    [Fact]
    public void Skills_ByCharacter()
    {
        // Skin 1's skill raises the item probability to 0.33 for about 20 s, after which it
        // returns to 0.1 and the skill text clears.
        using (var percy = Game.After(() => Game.Save("selectSkin", 1)))
        {
            percy.Play();
            percy.ChargeSkill();
            Assert.Contains("imgSkill: [Skill_LukUp]", percy.Run("wait 0.1"));
            Assert.Contains("txtSkill: " + Consts.TIPSSkill1, percy.Run("click UI_InGame.OnBtnSkill"));
            Assert.Equal(0.33f, percy.Manager.Advance.itemProbability);
            percy.Run("wait 20.1");
            Assert.Equal(0.1f, percy.Manager.Advance.itemProbability);
            Assert.DoesNotContain("txtSkill", percy.Run("wait 1"));
        }
        using (var jack = Game.After(() => Game.Save("selectSkin", 2)))
        {
            jack.Play();
            jack.ChargeSkill();
            jack.Run("click UI_InGame.OnBtnSkill", "wait 1");
            Assert.Equal(-1, jack.Player.InBlackHole);
            Assert.Equal(0.75f, jack.Manager.Advance.coinProbability);
        }
        using (var cheny = Game.After(() => Game.Save("selectSkin", 3)))
        {
            // With coins on every tile, skin 3's skill must put two active coins at the height 1
            // above the next tile.
            cheny.Play();
            cheny.Manager.Advance.coinProbability = 1;
            cheny.ClimbTo(10);
            cheny.ChargeSkill();
            cheny.Run("click UI_InGame.OnBtnSkill");
            cheny.Jump();
            float y = cheny.Manager.NextTile.transform.position.y + 1;
            Assert.Equal(2, Engine.Objects.Count(o => o.activeInHierarchy && o.GetComponent<Coin>() != null && o.transform.position.y == y));
        }
    }
}
