/*
 * Builds the GamePlay scene under a world root in pixel units, giving GamePlay the camera, the
 * player and a target that rides with the camera, plus a GUI with score labels, item avatars, item
 * buttons and an end popup that starts hidden. RegisterGamePlay adds factories for characters,
 * skies, item buttons, magnet, shield, coins and map tiles, and it fills Magnet and Shield, so it
 * must run before this scene is built. TilePrefab lays a tile's ground and coin row, then adds one
 * extra object chosen by the tile's index.
 */
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The run. The world root is scaled to the scripts' pixel units (0.01 a pixel); the camera
    /// holds the player's target and the two fly heights.
    /// </summary>
    static void GamePlayScene()
    {
        GameObject world = Make.Obj("World");
        // A scale of 0.01 turns the pixel positions used below into world units: the player at
        // local (-200, 100) sits at world (-2, 1).
        world.transform.localScale = new Vector3(0.01f, 0.01f, 1);
        GameObject cam = Make.Obj("MainCamera", world);
        Camera camera = cam.AddComponent<Camera>();
        Transform target = Make.Obj("Target", cam, -200, 0).transform;
        Make.Script<BackGround>(cam);

        BackGroundGroup hills = Make.Script<BackGroundGroup>(world);
        // Each hill sprite is 400 by 200 at one pixel per unit, so under the world scale it spans
        // 4 by 2 world units.
        hills.SPRITE = new SpriteRenderer[3];
        for (int i = 0; i < hills.SPRITE.Length; i++)
        {
            hills.SPRITE[i] = Make.Obj("Hill" + i, hills.gameObject).AddComponent<SpriteRenderer>();
            hills.SPRITE[i].sprite = Make.Art("hill", 400, 200, 1);
        }

        SkillManager skills = Make.Script<SkillManager>();
        skills.Magnet = Prefabs.Magnet;
        skills.fly_pos = new Transform[] { Make.Obj("FlyHigh", cam, -200, 220).transform, Make.Obj("FlyLow", cam, -200, 150).transform };

        GameObject runner = Make.Obj("Player", world, -200, 100);
        runner.AddComponent<BoxCollider2D>();
        runner.AddComponent<Rigidbody2D>().mass = 0.75f;
        Player player = runner.AddComponent<Player>();
        player.skill_effect_shield_object = Prefabs.Shield;

        Make.Script<Map>(world);

        GamePlay play = Make.Script<GamePlay>();
        play.CAM = camera;
        play.PLAYER = player;
        play.target = target;

        GameObject gui = Make.Gui();
        UI ui = Make.Script<UI>(gui);
        ui.LENGTH_PASS = Make.Label(ui.gameObject, "lblLength", "0");
        ui.LB_COIN = Make.Label(ui.gameObject, "lblBonus", "0");
        // Six slots, indexed by the ItemType number, so ItemType must stay numbered 0 to 5 without
        // gaps; a value of 6 or more would fall outside the array.
        ui.ITEM_AVATAR = new UI2DSprite[6];
        foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
        {
            ui.ITEM_AVATAR[(int)type] = Make.Sprite2D(ui.gameObject, "Avatar" + type, Make.Art(type.ToString()));
        }
        ButtonItemHolder holder = Make.Script<ButtonItemHolder>(gui);
        holder.grid = holder.gameObject.AddComponent<UIGrid>();
        PopupEndGame end = Make.Script<PopupEndGame>(gui);
        end.contentObj = Make.Obj("EndGameContent", end.gameObject);
        Make.Label(end.contentObj, "lblGameOver", "Game over: onClickRestart, or onClickRevive for 20 diamonds");
        end.contentObj.SetActive(false);
    }
}

public static partial class Prefabs
{
    public static GameObject Magnet;
    public static GameObject Shield;

    static void RegisterGamePlay()
    {
        foreach (CharacterType type in Enum.GetValues(typeof(CharacterType)))
        {
            Host.RegisterPrefab("GamePlay/Characters/" + (int)type, () =>
            {
                GameObject body = Make.Obj("Character" + type);
                body.AddComponent<SpriteRenderer>().sprite = Make.Art("runner_" + type);
                body.AddComponent<Animator>();
                return body;
            });
        }
        for (int i = 0; i < 3; i++)
        {
            // Copied on each pass so each lambda keeps its own number; the for variable is shared
            // by all passes, so capturing it would give every factory the value 3.
            int index = i;
            Host.RegisterPrefab("BackGround/" + i, () => Make.Obj("Sky" + index).AddComponent<SpriteRenderer>().gameObject);
        }
        Host.RegisterPrefab("GamePlay/ButtonItem", () =>
        {
            ButtonItem button = Make.Script<ButtonItem>();
            button.spSprite = button.gameObject.AddComponent<UI2DSprite>();
            button.spIcon = Make.Sprite2D(button.gameObject, "Icon");
            button.spLoading = Make.Sprite2D(button.gameObject, "Loading");
            return button.gameObject;
        });
        // The registered magnet is kept so the GamePlay scene can hand it to SkillManager; its
        // trigger box reaches 600 by 400 pixels.
        Magnet = Host.RegisterPrefab("GamePlay/Magnet", () =>
        {
            GameObject magnet = Make.Script<Magnet>().gameObject;
            BoxCollider2D area = magnet.AddComponent<BoxCollider2D>();
            area.isTrigger = true;
            area.size = new Vector2(600, 400);
            return magnet;
        });
        Shield = Host.RegisterPrefab("GamePlay/Shield", () => Make.Obj("ShieldEffect").AddComponent<SpriteRenderer>().gameObject);

        GameObject[] coins = new GameObject[5];
        for (int value = 1; value <= 4; value++)
        {
            coins[value] = Host.RegisterPrefab("GamePlay/Coin" + value, () => CoinObj(null, 0, 0, value, 12).gameObject);
        }
        for (int theme = 0; theme < 3; theme++)
        {
            Sprite[] ground = { Make.Art("ground" + theme + "_left", 128, 120, 1), Make.Art("ground" + theme + "_middle", 128, 120, 1), Make.Art("ground" + theme + "_right", 128, 120, 1) };
            for (int index = 0; index < 29; index++)
            {
                int i = index;
                // The coin prefab cycles with the index: 1 + i % 4 gives values 1 to 4, so tile 6
                // gets coins[3].
                Host.RegisterPrefab("MapTile/" + theme + "/" + i, () => TilePrefab(i, ground, coins[1 + i % 4]));
            }
        }
    }

    /// <summary>
    /// Builds a coin tagged "coin" with a trigger circle of the given radius and its value set; a
    /// null parent leaves it a root object.
    /// </summary>
    static Coin CoinObj(GameObject parent, float x, float y, int value, float radius)
    {
        GameObject go = Make.Obj("Coin", parent, x, y);
        go.tag = "coin";
        CircleCollider2D area = go.AddComponent<CircleCollider2D>();
        area.isTrigger = true;
        area.radius = radius;
        Coin coin = go.AddComponent<Coin>();
        coin.VALUE = value;
        return coin;
    }

    static BoxCollider2D Solid(GameObject parent, string name, string tag, float x, float y, float width, float height)
    {
        GameObject go = Make.Obj(name, parent, x, y);
        go.tag = tag;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        return box;
    }

    /// <summary>
    /// A blank tile: ground laid by UIMapGround, a row of coins laid by UIMapItem and, by index, one
    /// monster, brick, animated brick, danger, rocket, thing or power-up coin. Its ground's top is
    /// at y -12.5.
    /// </summary>
    static GameObject TilePrefab(int index, Sprite[] groundSprites, GameObject coin)
    {
        GameObject tile = Make.Obj("Tile" + index);
        tile.tag = "tile";
        tile.AddComponent<BoxCollider2D>();
        tile.AddComponent<Tile>();
        // Tile 0 gets seven ground pieces; the rest get 3 + index % 4, from three to six, so tile
        // 5 gets four.
        int pieces = index == 0 ? 7 : 3 + index % 4;
        UIMapGround ground = Make.Script<UIMapGround>(tile, "Ground");
        ground.spSources = groundSprites;
        // Writes one 0, pieces - 2 ones and one 2: four pieces give "0 1 1 2". Pieces is at least
        // 3, so at least one 1 appears.
        ground.data = "0 " + string.Concat(System.Linq.Enumerable.Repeat("1 ", pieces - 2)) + "2";
        ground.GenElement();
        UIMapItem items = Make.Script<UIMapItem>(tile, "Coins");
        // The coin row starts at 0.6 of the ground width less 60: four pieces give 4 * 128 * 0.6 -
        // 60 = 247.2, at y 40.
        items.transform.localPosition = new Vector3(pieces * 128 * 0.6f - 60, 40, 0);
        items.Tobj = coin;
        items.numRow = 1;
        items.numCol = 3 + index % 3;
        items.spWidth = 40;
        items.GenElement();

        float x = pieces * 128 * 0.8f;
        // Tile 0 maps to -1 and matches no case, as does any index % 8 of 7, so those tiles hold
        // only ground and coins.
        switch (index == 0 ? -1 : index % 8)
        {
            case 0:
                // A value-0 power-up coin whose type moves on every eight tiles: tile 8 gives 1 %
                // 3, FLY; tile 16 gives SHIELD; tile 24 gives MAGNET.
                CoinObj(tile, x, 60, 0, 15).COIN_TYPE = (CoinType)(index / 8 % 3);
                break;
            case 1:
                GameObject monster = Solid(tile, "Monster", "monster", x, 60, 40, 40).gameObject;
                monster.AddComponent<Rigidbody2D>();
                monster.AddComponent<Monster>();
                break;
            case 2:
                // Tiles with index % 16 of 2 (2 and 18) get a force ratio of 1; tiles 10 and 26
                // get 0.7.
                Solid(tile, "Brick", "brick", x, 120, 60, 30).gameObject.AddComponent<Brick>().RATIO_FORCE = index % 16 == 2 ? 1f : 0.7f;
                break;
            case 3:
                GameObject brick = Solid(tile, "AnimatedBrick", "brick", x, 120, 60, 30).gameObject;
                brick.AddComponent<Brick>().RATIO_FORCE = 0.7f;
                UItemBrick animated = brick.AddComponent<UItemBrick>();
                animated.anim = brick.AddComponent<Animator>();
                animated.animIndex = index % 3;
                break;
            case 4:
                // Twenty high and centred at -2.5, the spikes span -12.5 to 7.5, so they stand on
                // the ground's top.
                Solid(tile, "Spikes", "danger", x, -2.5f, 40, 20);
                break;
            case 5:
                GameObject rocket = Solid(tile, "Rocket", "danger", x, 25, 50, 20).gameObject;
                rocket.AddComponent<Rocket>().effect = Make.Obj("Flame", rocket);
                rocket.transform.GetChild(0).gameObject.SetActive(false);
                break;
            case 6:
                // A 50-pixel crate centred at 12.5 rests its bottom on the ground's top at -12.5.
                Solid(tile, "Crate", "thing", x, 12.5f, 50, 50);
                break;
        }
        return tile;
    }
}
