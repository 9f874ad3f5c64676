/*
 * Tests of game rules kept in static state, with assertions that expect a fresh start of five
 * hearts, only the Boy character owned and no items. Heart tests drive StUserDateTime directly or
 * through a loaded HeartShop scene run by Host. Item and character tests check the counts and
 * selection kept by their classes, and the last tests check the StUtil helpers.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules held by the project's own classes: hearts, items, characters and StUtil.
/// </summary>
public class RulesTests : GameTest
{
    [Fact]
    public void UsingAHeartStartsOnePeriodAndAStoredTimeIsResumed()
    {
        StUserDateTime.Instance.useOneHeart();
        Assert.Equal(4, StUserInfo.Heart);
        Assert.True(StUserDateTime.IsTickHeart);
        double left = (StUserDateTime.DateHeart - DateTime.Now).TotalSeconds;
        // A period lasts 300 seconds, and the lower bound of 298 allows for time passing before
        // the check.
        Assert.InRange(left, 298, 300);

        // With ticking off but a future deadline stored, using a heart keeps that deadline instead
        // of starting a new one.
        StUserDateTime.IsTickHeart = false;
        DateTime stored = DateTime.Now.AddSeconds(100);
        StUserDateTime.DateHeart = stored;
        StUserDateTime.Instance.useOneHeart();
        Assert.Equal(3, StUserInfo.Heart);
        Assert.Equal(stored, StUserDateTime.DateHeart);
    }

    [Fact]
    public void OverduePeriodsCreditOneHeartEachOnceUpToTheSlots()
    {
        StUserInfo.Heart = 1;
        // A deadline 650 seconds past credits three hearts, one for the deadline and two for the
        // full periods after it, taking 1 to 4, and then starts a full new period.
        StUserDateTime.DateHeart = DateTime.Now.AddSeconds(-650);
        Load("HeartShop");
        Host.Run(1);
        Assert.Equal(4, StUserInfo.Heart);
        Assert.True((StUserDateTime.DateHeart - DateTime.Now).TotalSeconds > 290);
        // Running again adds nothing, so overdue periods count only once.
        Host.Run(1);
        Assert.Equal(4, StUserInfo.Heart);

        StUserDateTime.IsTickHeart = false;
        // A deadline 3000 seconds past covers far more periods than there are free slots, so
        // hearts stop at 5 and the label shows MAX.
        StUserDateTime.DateHeart = DateTime.Now.AddSeconds(-3000);
        Host.Run(1);
        Assert.Equal(5, StUserInfo.Heart);
        Assert.Equal("MAX", Text("lblNumHeart"));
    }

    [Fact]
    public void ItemsAreOwnedUsedAndKept()
    {
        Assert.Null(StUserItems.getItem((int)ItemType.LifeRelay));
        Assert.False(StUserItems.canUse(ItemType.LifeRelay));
        StUserItems.addItems((int)ItemType.LifeRelay, 2);
        StUserItems.addItems((int)ItemType.Box, 1);
        StUserItems.useItem(ItemType.LifeRelay);
        Assert.True(StUserItems.canUse(ItemType.LifeRelay));
        StUserItems.useItem(ItemType.LifeRelay);
        Assert.False(StUserItems.canUse(ItemType.LifeRelay));
        Assert.Equal(0, StUserItems.getItem((int)ItemType.LifeRelay).num);
        // The used-up entry stays in the list, in the order it was added.
        Assert.Equal(new[] { 3, 0 }, StUserItems.Items.Select(it => it.id));
    }

    [Fact]
    public void TheFirstCharacterIsOwnedAndOthersOnceAddedAndSelectedAreKept()
    {
        Assert.Equal(CharacterType.Boy, StUserCharacters.CharacterSelected);
        Assert.True(StUserCharacters.hasCharacter(CharacterType.Boy));
        Assert.False(StUserCharacters.hasCharacter(CharacterType.Ninja));
        StUserCharacters.addCharacter(CharacterType.Ninja);
        StUserCharacters.CharacterSelected = CharacterType.Ninja;
        Assert.True(StUserCharacters.hasCharacter(CharacterType.Ninja));
        Assert.Equal((int)CharacterType.Ninja, StUserCharacters.CharacterId);
        // The selection is written to the PlayerPrefs file named by the environment variable.
        Assert.Contains("CharacterSelected", System.IO.File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS")));
    }

    [Fact]
    public void ConvertStringGroupsThousands()
    {
        Assert.Equal("999", StUtil.convertString(999));
        Assert.Equal("1,230", StUtil.convertString(1230));
        Assert.Equal("1,234,567", StUtil.convertString(1234567));
    }

    [Fact]
    public void ActivateAllExceptLeavesTheNamedChildAlone()
    {
        GameObject root = new GameObject("root");
        GameObject a = Make.Obj("a", root);
        GameObject below = Make.Obj("below", a);
        GameObject keep = Make.Obj("keep", root);
        // Descendants are switched off too, while the root itself is left as it was.
        StUtil.activateAllExcept(root, false, "keep");
        Assert.False(a.activeSelf);
        Assert.False(below.activeSelf);
        Assert.True(keep.activeSelf);
        Assert.True(root.activeSelf);
        // A null root returns without throwing.
        StUtil.activateAllExcept(null, false, "keep");
    }

    [Fact]
    public void ConvertArrayIntSkipsBlanksAndRefusesBadEntries()
    {
        // Splitting on single spaces yields empty entries, which are skipped.
        Assert.Equal(new[] { 1, 22, 3 }, StUtil.convertArrayInt("1  22 3 ".Split(' ')));
        // One entry that is not a number makes the whole result null.
        Assert.Null(StUtil.convertArrayInt("1 x 3".Split(' ')));
    }
}
