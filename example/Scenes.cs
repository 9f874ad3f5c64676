/*
 * Registers the prefabs, then each scene's build method under its name with Host, so loading a
 * scene by that name runs the method and builds its objects. Most scenes begin with Make.Gui and
 * hang their scripts under it; Bars adds the shared bars and back button, and shop scenes take
 * their prices from literal tables. StartGame adds two leaderboards that share one pair of tab
 * sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code as the engine's scene files would hold them: each object that
/// holds a script is named after it, and the fields are wired as in the editor.
/// </summary>
public static partial class Scenes
{
    /// <summary>Registers the prefabs, the art and every scene.</summary>
    public static void Register()
    {
        // Runs before any scene is registered, so fields such as Prefabs.LeaderboardRow are set
        // before a scene can be built.
        Prefabs.Register();
        Host.RegisterScene("StartGame", StartGame);
        Host.RegisterScene("HeartShop", HeartShop);
        Host.RegisterScene("CoinShop", CoinShop);
        Host.RegisterScene("DiamondShop", DiamondShop);
        Host.RegisterScene("CharacterShop", CharacterShop);
        Host.RegisterScene("EndGame", EndGame);
        Host.RegisterScene("GamePlay", GamePlayScene);
    }

    static void StartGame()
    {
        Make.Script<StartGame>();
        GameObject gui = Make.Gui();
        // ButtonPlay gets the GUI root as its GUIObj.
        Make.Script<ButtonPlay>(gui).GUIObj = gui;
        Bars(gui, true);
        Make.Script<ButtonUnSupport>(gui).objGUI = gui;
        Make.Script<Avatar>(gui);

        ButtonLeaderboard button = Make.Script<ButtonLeaderboard>(gui);
        button.playerDisplay = Make.Sprite2D(button.gameObject, "PlayerIcon").gameObject;
        button.playerDisplay2 = Make.Sprite2D(button.gameObject, "PlayerImage").gameObject;
        button.playerName = Make.Label(button.gameObject, "lblPlayerName").gameObject;
        button.playerScore = Make.Label(button.gameObject, "lblPlayerScore").gameObject;
        button.GUIObj = gui;

        ItemGameShop shop = Make.Script<ItemGameShop>(gui);
        shop.scrollview = shop.gameObject.AddComponent<UIScrollView>();
        shop.gridContent = Make.Obj("Grid", shop.gameObject).AddComponent<UIGrid>();

        ManagerLeaderBoard boards = Make.Script<ManagerLeaderBoard>(gui);
        // The global tab starts with the selected art, matching the global board, the one made
        // with isGlobal true.
        UI2DSprite tabGlobal = Make.Sprite2D(boards.gameObject, "TabGlobal", Make.Art("tab_selected"));
        UI2DSprite tabFriends = Make.Sprite2D(boards.gameObject, "TabFriends", Make.Art("tab_normal"));
        // Both boards get the same two tab sprites.
        boards.contentGlobal = Board(boards.gameObject, "LeaderboardGlobal", true, tabGlobal, tabFriends);
        boards.contentFriends = Board(boards.gameObject, "LeaderboardFriends", false, tabGlobal, tabFriends);
    }

    static GameObject Board(GameObject parent, string name, bool global, UI2DSprite tabGlobal, UI2DSprite tabFriends)
    {
        Leaderboard board = Make.Script<Leaderboard>(parent, name);
        // isGlobal is what tells the two otherwise alike boards apart.
        board.isGlobal = global;
        board.oLoading = Make.Label(board.gameObject, "lblLoading", "Loading...").gameObject;
        // Read at build time; null if Prefabs.Register had not run.
        board.itemLeaderBoardPrefab = Prefabs.LeaderboardRow;
        board.yStart = 200;
        board.deltaY = 60;
        board.btnGlobal = tabGlobal;
        board.btnFriends = tabFriends;
        return board.gameObject;
    }

    /// <summary>The coin and diamond bars (and the heart bar), and the back button.</summary>
    static void Bars(GameObject gui, bool hearts)
    {
        if (hearts)
        {
            HeartBar bar = Make.Script<HeartBar>(gui);
            // Five hearts, named Heart1 to Heart5.
            bar.hearts = new HeartElement[5];
            for (int i = 0; i < bar.hearts.Length; i++)
            {
                HeartElement heart = Make.Script<HeartElement>(bar.gameObject, "Heart" + (i + 1));
                heart.spHeart = heart.gameObject.AddComponent<UI2DSprite>();
                heart.spHeart.sprite2D = Make.Art("heart");
                heart.gameObject.AddComponent<Animator>();
                bar.hearts[i] = heart;
            }
            bar.lblNumHeart = Make.Label(bar.gameObject, "lblNumHeart");
        }
        CoinBar coins = Make.Script<CoinBar>(gui);
        coins.lblGold = Make.Label(coins.gameObject, "lblGold");
        DiamondBar diamonds = Make.Script<DiamondBar>(gui);
        diamonds.lblDiamond = Make.Label(diamonds.gameObject, "lblDiamond");
        Make.Script<ButtonBack>(gui);
    }

    static void HeartShop()
    {
        // The heart shop holds only the bars, hearts included.
        Bars(Make.Gui(), true);
    }

    static void CoinShop()
    {
        GameObject gui = Make.Gui();
        // Passing false leaves out the heart bar.
        Bars(gui, false);
        // Each row is coins, then its diamond price: the second gives 5000 coins for 45.
        int[,] packs = { { 1000, 10 }, { 5000, 45 }, { 12000, 100 } };
        for (int i = 0; i < packs.GetLength(0); i++)
        {
            ItemCoin pack = Make.Script<ItemCoin>(gui, "ItemCoin" + (i + 1));
            pack.numCoin = packs[i, 0];
            pack.price = packs[i, 1];
            // For the first pack the label reads 1000, as convertString formats it, coins for 10
            // diamonds.
            Make.Label(pack.gameObject, "lblPack", string.Format("{0} coins for {1} diamonds", StUtil.convertString(pack.numCoin), pack.price));
        }
    }

    static void DiamondShop()
    {
        GameObject gui = Make.Gui();
        Make.Script<DiamondShop>(gui);
        Bars(gui, false);
        // Each item is named by its amount, for example ItemDiamond190.
        foreach (int diamonds in new int[] { 60, 190, 320, 750, 1980, 3800 })
        {
            Make.Script<ItemDiamond>(gui, "ItemDiamond" + diamonds).numDiamond = diamonds;
        }
    }

    static void CharacterShop()
    {
        GameObject gui = Make.Gui();
        CharacterShop shop = Make.Script<CharacterShop>(gui);
        shop.characters = new List<ItemCharacter>();
        // Rows are indexed by the CharacterType number, so there must be one per value, 0 to 3;
        // Boy's row costs 0, matching hasCharacter owning type 0.
        object[,] prices = { { PriceType.Coin, 0 }, { PriceType.Coin, 2000 }, { PriceType.Diamond, 50 }, { PriceType.Coin, 5000 } };
        foreach (CharacterType type in Enum.GetValues(typeof(CharacterType)))
        {
            ItemCharacter item = Make.Script<ItemCharacter>(shop.gameObject, "ItemCharacter" + type);
            item.characterType = type;
            // The table holds boxed values, so these casts unbox and must match the stored types
            // exactly: a PriceType and an int.
            item.priceType = (PriceType)prices[(int)type, 0];
            item.price = (int)prices[(int)type, 1];
            item.objSelect = Make.Obj("Selected", item.gameObject);
            item.bgNormal = Make.Sprite2D(item.gameObject, "BgNormal", Make.Art("bg_normal"));
            item.bgSelected = Make.Sprite2D(item.gameObject, "BgSelected", Make.Art("bg_selected"));
            item.objPriceType = Make.Sprite2D(item.gameObject, "PriceType", Make.Art(item.priceType.ToString())).gameObject;
            item.lblPrice = Make.Label(item.gameObject, "lblPrice", StUtil.convertString(item.price));
            Make.Label(item.gameObject, "lblName", type.ToString());
            shop.characters.Add(item);
        }
        Bars(gui, false);
        Make.Script<Avatar>(gui);
    }

    static void EndGame()
    {
        GameObject gui = Make.Gui();
        // EndGame gets five labels for its scores and counts.
        EndGame end = Make.Script<EndGame>(gui);
        end.lblBestScore = Make.Label(end.gameObject, "lblBestScore");
        end.lblCurScore = Make.Label(end.gameObject, "lblCurScore");
        end.lblDistance = Make.Label(end.gameObject, "lblDistance");
        end.lblBonus = Make.Label(end.gameObject, "lblBonus");
        end.lblCoin = Make.Label(end.gameObject, "lblCoin");
    }
}
