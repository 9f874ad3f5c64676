/*
 * Sets stored values through StUserInfo, StUserItems, StUserCharacters and similar statics, loads
 * a scene, clicks named objects through Program.Run and then checks labels, popup text, the loaded
 * scene name and the stored values. Popups are found as prefab clones with their text under
 * lblContent, and yes/no prompts are answered with the popup's buttons or with an answer command.
 * A purchase updates the stored balance and the labels together, and a shortfall offers the shop
 * of the currency that is missing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu jobs, each through the example's own scenes and clicked as a user does.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void TheStartScreenShowsHeartsCoinsDiamondsAndTheChosenAvatar()
    {
        StUserInfo.Coin = 1230;
        StUserInfo.Diamond = 7;
        StUserCharacters.CharacterSelected = CharacterType.Girl;
        Load("StartGame");
        Assert.Equal("MAX", Text("lblNumHeart"));
        Assert.Equal("1230", Text("lblGold"));
        Assert.Equal("7", Text("lblDiamond"));
        Assert.Equal("Girl", Text("lblCharacter"));
        Assert.Contains("lblNumHeart: MAX", Program.Show());
    }

    [Fact]
    public void TheTurboButtonAddsAHeartShownAsPlusN()
    {
        Load("StartGame");
        Click("ButtonPlay", "onClickTurbo");
        Click("ButtonPlay", "onClickTurbo");
        Assert.Equal(7, StUserInfo.Heart);
        // Each turbo click adds a heart beyond the full five, and above five the label shows the
        // surplus: 7 hearts read +2.
        Assert.Equal("+2", Text("lblNumHeart"));
    }

    [Fact]
    public void TheHeartBarCountsDownAndRefillsAHeart()
    {
        StUserInfo.Heart = 4;
        Load("HeartShop");
        Host.Step();
        // The refill countdown starts just under five minutes; 4:58 is accepted too because
        // wall-clock seconds can pass between the load and this read.
        Assert.Matches("^4:5[89]$", Text("lblNumHeart"));
        Assert.Equal(1, GameObject.Find("Heart4").GetComponent<UI2DSprite>().fillAmount);
        // Heart4 is full and Heart5, the one refilling, is nearly empty at the start of its
        // countdown.
        Assert.InRange(GameObject.Find("Heart5").GetComponent<UI2DSprite>().fillAmount, 0, 0.01f);

        // Moving the heart timestamp a second into the past makes the refill due, and a tenth of a
        // second of frames applies it.
        StUserDateTime.DateHeart = DateTime.Now.AddSeconds(-1);
        Host.Run(0.1f);
        Assert.Equal(5, StUserInfo.Heart);
        Assert.Equal("MAX", Text("lblNumHeart"));
    }

    [Fact]
    public void TheItemShopListsTheDataBuysWithCoinsAndOffersTheRightShop()
    {
        StUserInfo.Coin = 1000;
        Load("StartGame");
        Assert.Equal(6, GameObject.Find("Grid").transform.childCount);
        Assert.Equal("Fly 400 m ahead when tapped", Text("itemGame1", "lblDesc"));

        Click("itemGame1", "onClickBuy");
        // 1000 minus the 800 price leaves 200; the item count, the coin label and the alert update
        // at once.
        Assert.Equal(200, StUserInfo.Coin);
        Assert.Equal(1, StUserItems.getItem((int)ItemType.Accelerator).num);
        Assert.Equal("1", Text("itemGame1", "lblNumItem"));
        Assert.Equal("200", Text("lblGold"));
        Assert.Equal("Bạn đã dùng 800 Coins để mua Accelerator.", Text("lblAlert"));

        Click("itemGame1", "onClickBuy");
        // 200 coins cannot buy a second one, so a yes/no popup offers coins instead.
        Assert.Equal("Bạn không đủ Coins. Mua thêm?", PopupText("PopupYesNo"));
        Click("PopupYesNo", "onClickBtnYes");
        Assert.Equal("CoinShop", Application.loadedLevelName);

        Load("StartGame");
        Click("itemGame3", "onClickBuy");
        // itemGame3 is priced in diamonds, so with none owned its shortfall leads to DiamondShop
        // instead.
        Click("PopupYesNo", "onClickBtnYes");
        Assert.Equal("DiamondShop", Application.loadedLevelName);
    }

    [Fact]
    public void ACoinPackIsBoughtWithDiamondsAndRefusedWhenShort()
    {
        StUserInfo.Diamond = 50;
        Load("CoinShop");
        Click("ItemCoin2", "onClickBuy");
        Assert.Equal("Buy 5,000 Coins now?", PopupText("PopupYesNo"));
        Click("PopupYesNo", "onClickBtnYes");
        Assert.Equal(5000, StUserInfo.Coin);
        Assert.Equal(5, StUserInfo.Diamond);
        Assert.Equal("5000", Text("lblGold"));
        Assert.Equal("5", Text("lblDiamond"));
        Assert.Equal("You spent 45 Diamonds on 5,000 Coins", Text("lblAlert"));

        Click("ItemCoin1", "onClickBuy");
        Click("PopupYesNo", "onClickBtnYes");
        // ItemCoin1 costs more than the 5 diamonds left, so coins stay at 5000 and a second popup
        // offers diamonds.
        Assert.Equal(5000, StUserInfo.Coin);
        Assert.Equal("Bạn không đủ kim cương. Mua thêm kim cương?", PopupText("PopupYesNo"));
        Click("PopupYesNo", "onClickBtnYes");
        Assert.Equal("DiamondShop", Application.loadedLevelName);
    }

    [Fact]
    public void ADiamondPurchaseAnswersUnpaidWithAWarningAndPaidAddsDiamonds()
    {
        Load("DiamondShop");
        Click("ItemDiamond190", "onClickBuy");
        Assert.Equal(0, StUserInfo.Diamond);
        Assert.Equal("Giao dịch chưa hoàn tất.", PopupText("PopupWarning"));
        Click("PopupWarning", "onClickBtnYes");

        // The purchase manager answers unpaid until this flag is set; then the same click adds the
        // pack's 190 diamonds.
        UM_InAppPurchaseManager.instance.TestAnswersPaid = true;
        Click("ItemDiamond190", "onClickBuy");
        Assert.Equal(190, StUserInfo.Diamond);
        Assert.Equal("190", Text("lblDiamond"));
        Assert.Equal("You just buy 190 Diamonds.", Text("lblAlert"));
    }

    [Fact]
    public void ACharacterIsBoughtSelectedAndKeptAndTheAvatarShowsIt()
    {
        StUserInfo.Coin = 2500;
        Load("CharacterShop");
        Click("ItemCharacterGirl", "onClick");
        // 2500 minus 2000 for Girl leaves 500, and buying also selects her.
        Assert.Equal(500, StUserInfo.Coin);
        Assert.True(StUserCharacters.hasCharacter(CharacterType.Girl));
        Assert.Equal(CharacterType.Girl, StUserCharacters.CharacterSelected);
        // Child 0 of a character item is active only on the selected one.
        Assert.True(GameObject.Find("ItemCharacterGirl").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(GameObject.Find("ItemCharacterBoy").transform.GetChild(0).gameObject.activeSelf);

        Click("ItemCharacterNinja", "onClick");
        // Ninja is priced in diamonds, and with none the yes answer leads to DiamondShop.
        Click("PopupYesNo", "onClickBtnYes");
        Assert.Equal("DiamondShop", Application.loadedLevelName);

        Load("CharacterShop");
        Assert.Equal("Use", Text("ItemCharacterGirl", "lblPrice"));
        Click("ButtonBack", "onClickBack");
        Assert.Equal("Girl", Text("lblCharacter"));
    }

    [Fact]
    public void TheEndScreenShowsScoresCreditsCoinsKeepsTheBestAndLimitsAds()
    {
        EndGame.time_ads = -60;
        // time_ads keeps the game time of the last ad: from -60, after 61 seconds the gap is 121,
        // and the load below stamps the current time, above 60.
        Host.Run(61);
        GameInfo.Instance.distance = 57;
        GameInfo.Instance.bonus = 30;
        Load("EndGame");
        // 714 is 30 bonus plus 57 × 12, the same bonus plus twelve per unit rule as after a run.
        Assert.Equal("714", Text("lblCurScore"));
        Assert.Equal("714", Text("lblBestScore"));
        Assert.Equal("57", Text("lblDistance"));
        Assert.Equal("30", Text("lblBonus"));
        Assert.Equal("5", Text("lblCoin"));
        Assert.Equal(5, StUserInfo.Coin);
        float shown = EndGame.time_ads;
        Assert.True(shown > 60);

        GameInfo.Instance.distance = 10;
        Load("EndGame");
        Assert.Equal("714", Text("lblBestScore"));
        // Loading again at once shows no new ad, so the stamp is unchanged; after 121 more seconds
        // the next load stamps again.
        Assert.Equal(shown, EndGame.time_ads);
        Host.Run(121);
        Load("EndGame");
        Assert.True(EndGame.time_ads > shown);
    }

    [Fact]
    public void LeaderboardsListRowsInRankOrderSwitchTabsAndTheButtonSubmitsTheBest()
    {
        StUserInfo.BestScoreTurbo = 500;
        for (int i = 1; i <= 11; i++)
        {
            GooglePlayManager.instance.PostScore("LEADERBOARD_ID_PLACEHOLDER_2", "p" + i, "Rival " + i, 1000 * i);
        }
        Load("StartGame");
        Host.Run(0.1f);
        Transform global = GameObject.Find("LeaderboardGlobal").transform;
        ItemLeaderboard[] rows = Enumerable.Range(0, global.childCount).Select(i => global.GetChild(i).GetComponent<ItemLeaderboard>()).Where(r => r != null).ToArray();
        // Eleven rows: the ten best rivals from 11000 down to 2000, then the player's row with
        // rank 12, since all eleven rivals beat 500.
        Assert.Equal(11, rows.Length);
        Assert.Equal(new[] { "11000", "10000", "9000" }, rows.Take(3).Select(r => r.avatar_lblScore.text));
        Assert.Equal("Rival 11", rows[0].avatar_lblUsername.text);
        Assert.Equal("12", rows[10].crownIcon_Label.text);
        Assert.Equal("Player", rows[10].avatar_lblUsername.text);
        // y falls down the list, so the player's row sits below the last rival.
        Assert.True(rows[10].transform.localPosition.y < rows[9].transform.localPosition.y);
        Assert.Equal("crown_gold", rows[0].crownIcon.sprite2D.name);
        Assert.Equal(376, rows[10].avatar_image.sprite2D.rect.width);

        Click("ManagerLeaderBoard", "FriendsLeaderboard");
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("LeaderboardGlobal"));
        // Counted over all children here, not filtered to ItemLeaderboard rows as above.
        Assert.Equal(12, GameObject.Find("LeaderboardFriends").transform.childCount);
        Click("LeaderboardFriends", "swapSpriteButtonLB");
        Assert.Equal("tab_normal", GameObject.Find("TabGlobal").GetComponent<UI2DSprite>().sprite2D.name);

        Assert.Equal("Player", Text("lblPlayerName"));
        Assert.Equal("500", Text("lblPlayerScore"));
        Click("ButtonLeaderboard", "LeaderBoardClick");
        GPLeaderBoard board = GooglePlayManager.instance.GetLeaderBoard("LEADERBOARD_ID_PLACEHOLDER");
        // LeaderBoardClick submits the stored turbo best, 500, to the other board under
        // local_player.
        Assert.Equal(500, board.GetScoreByPlayerId("local_player", GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).score);
    }

    [Fact]
    public void TheBarsOpenTheirShops()
    {
        Load("StartGame");
        Click("HeartBar", "onClick");
        Assert.Equal("HeartShop", Application.loadedLevelName);
        // The bars are on the shop scenes too, so each click here starts from the shop the
        // previous one opened.
        Click("CoinBar", "onClick");
        Assert.Equal("CoinShop", Application.loadedLevelName);
        Click("DiamondBar", "onClick");
        Assert.Equal("DiamondShop", Application.loadedLevelName);
    }

    [Fact]
    public void BackAndEscapeAskToQuitOnStartGameAndReturnToItElsewhere()
    {
        Load("StartGame");
        Click("ButtonBack", "onClickBack");
        Assert.Equal("ok", Program.Run(new[] { "answer", "no" }));
        Assert.False(Host.QuitRequested);

        Click("CoinBar", "onClick");
        Click("ButtonBack", "onClickBack");
        Assert.Equal("StartGame", Application.loadedLevelName);
        Click("HeartBar", "onClick");
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.Equal("StartGame", Application.loadedLevelName);

        Host.PressKey(KeyCode.Escape);
        Assert.Equal("ok", Program.Run(new[] { "answer", "yes" }));
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void TheUnsupportedFeatureNoteHidesTheGuiUntilClosed()
    {
        Load("StartGame");
        Click("ButtonUnSupport", "onClick");
        Assert.Equal("This function will be support in next version!", PopupText("PopupWarning"));
        // The popup hides the menu GUI, so ButtonPlay cannot be found until it closes.
        Assert.Null(GameObject.Find("ButtonPlay"));
        Click("PopupWarning", "onClickBtnYes");
        Assert.NotNull(GameObject.Find("ButtonPlay"));
        Assert.Null(Popup("PopupWarning"));
    }

    [Fact]
    public void TheAlertFadesAfterThreeSeconds()
    {
        Load("StartGame");
        PopupManager.Alert("hello");
        Host.Run(2.9f);
        Assert.Equal("hello", Text("lblAlert"));
        Host.Run(0.5f);
        Assert.Null(Popup("PopupAlert"));
    }

    [Fact]
    public void AYesNoPopupHidesTheGuiAndRestoresIt()
    {
        StUserInfo.Heart = 0;
        Load("StartGame");
        Click("ButtonPlay", "onClickClassic");
        Assert.Equal("Bạn đã hết tim. Mua thêm tim?", PopupText("PopupYesNo"));
        // CoinBar is hidden while the popup is open and back after No, which keeps StartGame
        // loaded.
        Assert.Null(GameObject.Find("CoinBar"));
        Click("PopupYesNo", "onClickBtnNo");
        Assert.NotNull(GameObject.Find("CoinBar"));
        Assert.Equal("StartGame", Application.loadedLevelName);
    }
}
