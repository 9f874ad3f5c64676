/*
 * Drives whole runs through the GamePlay scene: each test loads StartGame, clicks the classic play
 * button and steps the host clock, then moves the runner or plants a tile feature beside it to
 * provoke one event. Feature clones a map tile from Resources, parks it far along the map and
 * moves one named descendant to a chosen world point, so a single monster, brick or coin can be
 * met on demand. Assertions read static game state such as GamePlay.IS_END_GAME, StUserInfo and
 * StUserItems, the active skills, the on-screen item buttons, label text and the loaded scene
 * name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The run, through the GamePlay scene as the example builds it.
/// </summary>
public class GamePlayTests : GameTest
{
    static Vector3 RunnerAt
    {
        get { return Player.I.transform.position; }
    }

    /// <summary>From StartGame, as a player starts a classic run; the runner lands on the first tile.</summary>
    static void StartRun()
    {
        Load("StartGame");
        Click("ButtonPlay", "onClickClassic");
        Host.Run(1);
    }

    /// <summary>A feature (monster, brick...) of the current theme's tile of that index, moved to (x, y) in world units.</summary>
    static GameObject Feature(int index, string name, float x, float y)
    {
        GameObject tile = Object.Instantiate(Resources.Load("MapTile/" + GamePlay.CURRENT_THEME + "/" + index)) as GameObject;
        tile.transform.parent = Map.I.transform;
        // Parked 100000 units along the map so the tile's other children stay far from the runner;
        // only the chosen feature is brought next to it.
        tile.transform.localPosition = new Vector3(100000, 0, 0);
        // Below gives the first match in depth-first order, or null, in which case the next line
        // throws.
        GameObject feature = Below(tile.transform, name);
        // The stub's position setter divides by the parents' combined scale, so the feature lands
        // on (x, y) in world units whatever the map and tile scale.
        feature.transform.position = new Vector3(x, y, 0);
        return feature;
    }

    /// <summary>As falling into a gap does.</summary>
    static void Fall()
    {
        // At -2.5 the runner counts as fallen into a gap; one Step lets the game notice, and the
        // fall tests check the end straight after.
        Player.I.transform.position = new Vector3(RunnerAt.x, -2.5f, 0);
        Host.Step();
    }

    static Skill[] Skills
    {
        get
        {
            System.Collections.Generic.List<Skill> list = new System.Collections.Generic.List<Skill>();
            foreach (Skill s in Player.I.MY_SKILL)
            {
                list.Add(s);
            }
            return list.ToArray();
        }
    }

    static ButtonItem[] Buttons
    {
        get { return Host.SceneObjects.Select(go => go.GetComponent<ButtonItem>()).Where(b => b != null).ToArray(); }
    }

    [Fact]
    public void AClassicPlaySpendsAHeartAndWithNoneLeftOffersTheHeartShop()
    {
        StartRun();
        Assert.Equal("GamePlay", Application.loadedLevelName);
        // Empty prefs start at the full five hearts, as the menu tests show, so 4 means one heart
        // spent.
        Assert.Equal(4, StUserInfo.Heart);

        StUserInfo.Heart = 0;
        Load("StartGame");
        Click("ButtonPlay", "onClickClassic");
        Assert.Equal("StartGame", Application.loadedLevelName);
        Click("PopupYesNo", "onClickBtnYes");
        Assert.Equal("HeartShop", Application.loadedLevelName);
    }

    [Fact]
    public void TheCameraScrollsAndSpeedsUpTheLabelsCountAndTilesFollowTheMapData()
    {
        // Owning the shoe gives FLY_DISTANCE at the start, as the owned-items test checks, so the
        // run begins airborne.
        StUserItems.addItems((int)ItemType.FlyingShoe, 1);
        Load("StartGame");
        Click("ButtonPlay", "onClickClassic");
        string[] data = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources/MapTile/MapData/" + GamePlay.CURRENT_THEME + ".txt"));
        Transform map = Map.I.transform;
        // Each data line is tab-separated with the tile index first, and the map's first seven
        // children follow the first seven lines: a line starting with 3 gives Tile3(Clone).
        Assert.Equal(data.Take(7).Select(line => "Tile" + line.Split('\t')[0] + "(Clone)"), Enumerable.Range(0, 7).Select(i => map.GetChild(i).name));

        float camera = GamePlay.I.CAM.transform.position.x;
        Host.Run(5);
        Assert.True(GamePlay.I.CAM.transform.position.x > camera + 40);
        // The speed grows as the run goes on; after these five seconds it sits in this narrow
        // band.
        Assert.InRange(GamePlay.V, 1.93f, 1.94f);
        // The labels may trail the live counters, length by up to two and bonus by up to eight.
        Assert.InRange(int.Parse(Text("lblLength")), GamePlay.LENGTH_PASS - 2, GamePlay.LENGTH_PASS);
        Assert.True(GamePlay.LENGTH_PASS > 150);
        Assert.True(GamePlay.COIN_BONUS > 20);
        Assert.InRange(int.Parse(Text("lblBonus")), GamePlay.COIN_BONUS - 8, GamePlay.COIN_BONUS);
        Assert.Equal(7, map.childCount);
        // Seven tiles are still loaded after the scroll and Tile0(Clone) is not among them, so the
        // map stays at seven tiles as the camera moves on.
        Assert.DoesNotContain(Enumerable.Range(0, 7), i => map.GetChild(i).name == "Tile0(Clone)");
    }

    [Fact]
    public void TapRightJumpsThenDoubleJumpsAndHoldLeftSlidesUntilReleased()
    {
        StartRun();
        // true taps the right half, which jumps; a second tap in the air gives the double jump,
        // and Hold(false) below presses the left half to slide.
        Host.Tap(true);
        Assert.Equal(Stage.JUMUP1, Player.I.STAGE);
        Host.Run(0.2f);
        Host.Tap(true);
        Assert.Equal(Stage.JUMUP2, Player.I.STAGE);
        float high = 0;
        for (int i = 0; i < 50; i++)
        {
            Host.Step();
            high = System.Math.Max(high, RunnerAt.y);
        }
        Assert.True(high > 1.5f);
        Assert.Equal(Stage.RUN, Player.I.STAGE);

        Host.Hold(false);
        Assert.Equal(Stage.DOWN, Player.I.STAGE);
        // Sliding shrinks the box collider from 50 to 20 wide; release restores 50.
        Assert.Equal(20, ((BoxCollider2D)Player.I.collider2D).size.x);
        Host.Run(0.5f);
        Assert.Equal(Stage.DOWN, Player.I.STAGE);
        Host.Release();
        Assert.Equal(Stage.RUN, Player.I.STAGE);
        Assert.Equal(50, ((BoxCollider2D)Player.I.collider2D).size.x);
        Assert.False(GamePlay.IS_END_GAME);
    }

    [Fact]
    public void CoinsAddTheirValueAndPowerUpCoinsGiveTheirSkill()
    {
        StartRun();
        Assert.Equal(3, GamePlay.COIN_BONUS);

        GameObject coin = Object.Instantiate(Resources.Load("GamePlay/Coin4")) as GameObject;
        coin.transform.parent = Map.I.transform;
        // Placed 1.5 above the running line, so the runner passes under it and the bonus stays 3;
        // the magnet picked up later pulls it in, which the check after the MAGNET coin relies on.
        coin.transform.position = RunnerAt + new Vector3(0.5f, 1.5f, 0);
        Host.Run(0.6f);
        Assert.True(coin);
        Assert.Equal(3, GamePlay.COIN_BONUS);
        Feature(16, "Coin", RunnerAt.x + 0.1f, RunnerAt.y);
        Host.Run(0.1f);
        Assert.Contains(Skill.SHIELD, Skills);
        Assert.NotNull(GameObject.Find("ShieldEffect(Clone)"));
        GameObject monster = Feature(1, "Monster", RunnerAt.x + 0.5f, RunnerAt.y);
        Host.Run(0.5f);
        // The shield absorbs the side hit: the monster is destroyed, the run goes on, and the
        // shield and its effect are used up.
        Assert.False(monster);
        Assert.False(GamePlay.IS_END_GAME);
        Assert.Empty(Skills);
        Assert.Null(GameObject.Find("ShieldEffect(Clone)"));

        Feature(24, "Coin", RunnerAt.x + 0.1f, RunnerAt.y);
        Host.Run(0.5f);
        Assert.False(coin);
        Assert.True(GamePlay.COIN_BONUS >= 7);
        Assert.Contains(Skill.MAGNET, Skills);

        Feature(8, "Coin", RunnerAt.x + 0.1f, RunnerAt.y);
        Host.Run(0.1f);
        Assert.Contains(Skill.FLY, Skills);
        Assert.Equal(0, Player.I.rigidbody2D.gravityScale);
        Host.Run(4.6f);
        Assert.DoesNotContain(Skill.MAGNET, Skills);
        Assert.Contains(Skill.FLY, Skills);
        // MAGNET leaves the skill list before FLY does, yet the Magnet(Clone) object stays until
        // FLY ends too.
        Assert.NotNull(GameObject.Find("Magnet(Clone)"));
        Host.Run(0.5f);
        Assert.DoesNotContain(Skill.FLY, Skills);
        Assert.Equal(1, Player.I.rigidbody2D.gravityScale);
        Assert.Null(GameObject.Find("Magnet(Clone)"));
    }

    [Fact]
    public void StompingAMonsterBouncesAndASideHitEndsTheRun()
    {
        StartRun();
        GameObject monster = Feature(1, "Monster", RunnerAt.x + 0.1f, RunnerAt.y - 0.2f);
        // Lifted 0.25 and put in the falling stage so contact with the monster comes from above,
        // which counts as a stomp and bounces the runner up.
        Player.I.transform.position = RunnerAt + new Vector3(0, 0.25f, 0);
        Player.I.STAGE = Stage.JUMDOWN1;
        Host.Run(0.1f);
        Assert.False(monster);
        Assert.True(Player.I.rigidbody2D.velocity.y > 0);
        Assert.False(GamePlay.IS_END_GAME);

        Host.Run(1);
        Feature(1, "Monster", RunnerAt.x + 0.5f, RunnerAt.y);
        Host.Run(0.5f);
        Assert.True(GamePlay.IS_END_GAME);
        Assert.Equal("Game over: onClickRestart, or onClickRevive for 20 diamonds", Text("lblGameOver"));
    }

    [Fact]
    public void ABrickBouncesBoostsAboveRatioPointSevenAndBreaksFromBelow()
    {
        StartRun();
        Player.I.STAGE = Stage.JUMDOWN1;
        Player.I.transform.position = RunnerAt + new Vector3(0, 1, 0);
        // 0.56 under the raised runner and almost straight below, so the falling runner comes down
        // on top of the brick.
        GameObject brick = Feature(10, "Brick", RunnerAt.x + 0.05f, RunnerAt.y - 0.56f);
        Host.Run(0.06f);
        Assert.False(brick);
        Assert.Equal(Stage.JUMUP1, Player.I.STAGE);
        // Tile 10's brick bounces the runner into JUMUP1 without a boost: real_v still equals V.
        Assert.Equal(GamePlay.V, GamePlay.real_v);

        Host.Run(1);
        Player.I.STAGE = Stage.JUMDOWN1;
        Player.I.transform.position = RunnerAt + new Vector3(0, 1, 0);
        Feature(2, "Brick", RunnerAt.x + 0.05f, RunnerAt.y - 0.56f);
        Host.Run(0.1f);
        // Tile 2's brick boosts: real_v rises more than a tenth above V.
        Assert.True(GamePlay.real_v > GamePlay.V * 1.1f);

        Host.Run(1);
        // Above and just ahead, within reach of the jump tapped next; striking it from below
        // breaks it and sends the runner back down.
        brick = Feature(18, "Brick", RunnerAt.x + 0.35f, RunnerAt.y + 0.75f);
        Host.Tap(true);
        Host.Run(0.3f);
        Assert.False(brick);
        Assert.True(Player.I.rigidbody2D.velocity.y < 0);
    }

    [Fact]
    public void AFallOrLaggingBehindTheCameraEndsTheRun()
    {
        StartRun();
        Fall();
        Assert.True(GamePlay.IS_END_GAME);

        StartRun();
        Host.Run(2);
        Assert.False(GamePlay.IS_END_GAME);
        // 1.5 units back from where the scroll keeps it; within 0.3 s the run ends for lagging
        // behind the camera.
        Player.I.transform.position = RunnerAt - new Vector3(1.5f, 0, 0);
        Host.Run(0.3f);
        Assert.True(GamePlay.IS_END_GAME);
    }

    [Fact]
    public void OwnedItemsAtStartShieldAndShoeAtOnceAcceleratorOnItsButton()
    {
        StUserItems.addItems((int)ItemType.CourageShield, 1);
        StUserItems.addItems((int)ItemType.FlyingShoe, 1);
        StartRun();
        Assert.Contains(Skill.SHIELD, Skills);
        Assert.Contains(Skill.FLY_DISTANCE, Skills);
        Assert.False(StUserItems.canUse(ItemType.CourageShield));
        Assert.False(StUserItems.canUse(ItemType.FlyingShoe));
        Assert.True(RunnerAt.y > 1);

        StUserItems.addItems((int)ItemType.Accelerator, 1);
        // The first run spent the shield and shoe, so only the accelerator is owned and nothing is
        // applied until its button is clicked.
        StartRun();
        Assert.Empty(Skills);
        Buttons.Single().onClicKBtn();
        Host.Step();
        Assert.Contains(Skill.FLY_DISTANCE, Skills);
        Assert.False(StUserItems.canUse(ItemType.Accelerator));
        Assert.Empty(Buttons);
    }

    [Fact]
    public void AtDeathEachContinueButtonSpendsItsOwnItemAndTheTimeoutShowsTheEndPopup()
    {
        StUserItems.addItems((int)ItemType.LifeRelay, 1);
        StUserItems.addItems((int)ItemType.FinalRush, 1);
        StUserItems.addItems((int)ItemType.Accelerator, 1);
        Load("StartGame");
        Click("ButtonPlay", "onClickClassic");
        Host.Run(0.5f);
        Fall();
        Assert.Contains("ButtonItem(Clone) 1: UI_icon2_5" + System.Environment.NewLine + "  ButtonItem(Clone) 2: UI_icon2_6", Program.Show());
        Assert.False(GameObject.Find("EndGameContent"));

        // The trailing 2 picks the second button in the list Show prints, which spends FinalRush
        // and keeps LifeRelay.
        Assert.Equal("ok", Program.Run(new[] { "click", "ButtonItem", "onClicKBtn", "2" }));
        Assert.False(StUserItems.canUse(ItemType.FinalRush));
        Assert.True(StUserItems.canUse(ItemType.LifeRelay));
        Assert.False(GamePlay.IS_END_GAME);
        Assert.Contains(Skill.FLY_LAST, Skills);
        Assert.Empty(Buttons);

        StartRun();
        Fall();
        Click("ButtonItem", "onClicKBtn");
        Assert.False(StUserItems.canUse(ItemType.LifeRelay));
        Assert.Contains(Skill.FLY, Skills);

        StUserItems.addItems((int)ItemType.LifeRelay, 1);
        StartRun();
        Fall();
        Assert.Single(Buttons);
        // Three seconds without a click lets the offer lapse: the buttons go, the end popup
        // appears and LifeRelay stays owned.
        Host.Run(3);
        Assert.Empty(Buttons);
        Assert.NotNull(GameObject.Find("EndGameContent"));
        Assert.True(StUserItems.canUse(ItemType.LifeRelay));
    }

    [Fact]
    public void ReviveSpendsTwentyDiamondsAndShortOfThemOffersTheDiamondShop()
    {
        StUserInfo.Diamond = 25;
        StartRun();
        Fall();
        Click("PopupEndGame", "onClickRevive");
        Assert.Equal(5, StUserInfo.Diamond);
        Assert.False(GamePlay.IS_END_GAME);
        Assert.Null(GameObject.Find("EndGameContent"));
        Assert.Contains(Skill.FLY, Skills);

        Fall();
        Click("PopupEndGame", "onClickRevive");
        Assert.Equal(5, StUserInfo.Diamond);
        Assert.Equal("Bạn không đủ Diamonds. Mua thêm?", PopupText("PopupWarning"));
        Click("PopupWarning", "onClickBtnYes");
        Assert.Equal("DiamondShop", Application.loadedLevelName);
    }

    [Fact]
    public void RestartReachesTheEndScreenAfterThreeSecondsWithTheRunsScores()
    {
        StartRun();
        Fall();
        int distance = GamePlay.LENGTH_PASS;
        Click("PopupEndGame", "onClickRestart");
        Host.Run(2.8f);
        Assert.Equal("GamePlay", Application.loadedLevelName);
        Host.Run(0.3f);
        Assert.Equal("EndGame", Application.loadedLevelName);
        Assert.Equal(distance.ToString(), Text("lblDistance"));
        Assert.Equal("3", Text("lblBonus"));
        // Score is bonus plus twelve per distance unit: bonus 3 and distance 10 would read 123.
        Assert.Equal((3 + distance * 12).ToString(), Text("lblCurScore"));
    }

    [Fact]
    public void EscapeAsksAndReturnsToStartGame()
    {
        StartRun();
        Host.PressKey(KeyCode.Escape);
        Assert.Equal("ok", Program.Run(new[] { "answer", "yes" }));
        Assert.Equal("StartGame", Application.loadedLevelName);
    }

    [Fact]
    public void TheTileToolsLayTheGroundAndTheCoinsAndClearThem()
    {
        StartRun();
        Transform tile = Map.I.transform.GetChild(0);
        UIMapGround ground = tile.GetChild(0).GetComponent<UIMapGround>();
        Assert.Equal(7, ground.transform.childCount);
        Assert.Equal(879, ((BoxCollider2D)tile.GetComponent<BoxCollider2D>()).size.x);
        ground.data = "0 1 2";
        ground.GenElement();
        // GenElement rebuilds the ground from data, one piece per space-separated entry, and
        // resizes the tile's collider to the pieces: 879 wide for the seven, 367 wide for these
        // three.
        Assert.Equal(3, ground.transform.childCount);
        Assert.Equal(255, ground.transform.GetChild(2).localPosition.x);
        Assert.Equal(367, tile.GetComponent<BoxCollider2D>().size.x);
        Assert.Equal(-70, tile.GetComponent<BoxCollider2D>().center.y);

        UIMapItem items = tile.GetChild(1).GetComponent<UIMapItem>();
        items.numRow = 2;
        items.spHeight = 30;
        items.GenElement();
        // Two rows give six children; the last, item_1_2, sits at y 30, one spHeight up.
        Assert.Equal(6, items.transform.childCount);
        // Compared through ToString, which rounds each part to two decimals, so tiny float error
        // does not fail the check.
        Assert.Equal(new Vector3(80, 30, 0).ToString(), items.transform.GetChild(5).localPosition.ToString());
        Assert.Equal("item_1_2", items.transform.GetChild(5).name);

        ground.ClearChild();
        items.ClearChild();
        Assert.Equal(0, ground.transform.childCount + items.transform.childCount);
    }
}
