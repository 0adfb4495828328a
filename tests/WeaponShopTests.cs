/*
 * Exercises the weapon shop scene: browsing one item at a time, the slice each mode shows,
 * playing, buying with coins, unlocking by rewarded video, free and purchased coin top-ups, and
 * the scene exits. Balances and unlock flags are read back from PlayerPrefs, so the tests check
 * what was saved as well as what is shown. Items are reached by relative steps from the first
 * shown item. With no mode set, step 3 is a 1000-coin item saved under HAS_SNIPER, step 2 costs
 * 2000, and step 5 is the video item outfit2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponShopTests : GameTest
{
    const string Shop = "WeaponSelection";

    /// <summary>
    /// Read as a float, the same type the tests use when they write the balance.
    /// </summary>
    static float Coins { get { return PlayerPrefs.GetFloat(PrefsConstants.TOTAL_COINS); } }

    // Steps the browser to the item at index (the arrows rest 0.5 s after a press).
    static void ShowItem(int index)
    {
        for (int i = 0; i < index; i++) Do("SelectNext", "wait 0.5");
    }

    [Fact]
    public void BrowsingShowsOneItemAtATimeHidesTheEndArrowAndShutsDialogs()
    {
        Load(Shop);
        // On the first item the back arrow is hidden, and it reappears once browsing moves past
        // that item.
        Assert.False(Shown("SelectPrev"));
        Do("SelectNext");
        Assert.True(Shown("Item2"));
        Assert.False(Shown("Item1"));
        Assert.True(Shown("SelectPrev"));

        // The wait lets the arrow take the next press. Button_Click on the third item opens its
        // unlock dialog, which the next arrow press closes.
        Do("wait 0.5", "SelectNext", "Button_Click");
        Assert.True(Shown("UnlockDialogue"));
        Do("SelectPrev");
        Assert.False(Shown("UnlockDialogue"));
        Assert.True(Shown("Item2"));
        Assert.False(Shown("Item3"));

        Do("wait 0.5", "SelectPrev");
        Assert.True(Shown("Item1"));
        Assert.False(Shown("SelectPrev"));
    }

    [Theory]
    [InlineData(1, "Item10", 5)]
    [InlineData(2, "Item1", 9)]
    [InlineData(3, "Item15", 6)]
    public void ModeNarrowsTheListToItsSlice(int mode, string first, int count)
    {
        PlayerPrefs.SetInt("mode", mode);
        Load(Shop);
        Assert.True(Shown(first));
        ShowItem(count - 1);
        Assert.False(Shown("SelectNext"));
        // The name check leaves out the Items container, so exactly one item and one button group
        // must be active.
        Assert.Equal(1, EngineLoop.SceneObjects.Count(g => g.name.StartsWith("Item") && g.name != "Items" && g.activeInHierarchy));
        Assert.Equal(1, EngineLoop.SceneObjects.Count(g => g.name.StartsWith("Buttons") && g.activeInHierarchy));
    }

    [Fact]
    public void PlayWithAnUnlockedItemSavesItAndLoadsTheLevelElseOpensItsPrompt()
    {
        Load(Shop);
        ShowItem(2);
        Do("PlayBtn");
        Assert.True(Shown("Unlocked_"));
        Assert.Equal("2000", TextOf("UnlockPrice"));
        // ShowItem steps on from the current item, so three more steps land on the video item five
        // places in.
        ShowItem(3);
        Do("PlayBtn");
        Assert.True(Shown("WatchVideoDialogue"));

        // Reloading returns to the first item, so one step reaches an unlocked item whose index is
        // saved before the gameplay scene loads.
        Load(Shop);
        ShowItem(1);
        Do("PlayBtn");
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.FIRST_SELECTABLE_WEAPON));
        Assert.Equal(PrefsConstants.GAME_PLAY_SCENE_NAME, Scene);
    }

    [Fact]
    public void OtherExitsLoadTheirScenes()
    {
        Load(Shop);
        Do("Goes_Free_Mode");
        Assert.Equal("Levels", Scene);
        // UseSteerr and UseAccel are read from the type, so the choice can be checked after the
        // shop scene has gone.
        Assert.True(WeaponSelectionScript.UseSteerr);
        Load(Shop);
        Do("Goes_Career_Mode");
        Assert.True(WeaponSelectionScript.UseAccel);
        Load(Shop);
        Do("Goes_Butten");
        Assert.Equal("Levels", Scene);
        Load(Shop);
        Do("Back_Btn");
        Assert.Equal(PrefsConstants.LEVEL_SELECTION_SCENE_NAME, Scene);
    }

    [Fact]
    public void FirstRunSeedsTheBalanceAndLaterRunsKeepIt()
    {
        Load(Shop);
        Assert.Equal(1000, Coins);
        Assert.Equal("1000", TextOf("Cash"));

        PlayerPrefs.SetFloat(PrefsConstants.TOTAL_COINS, 250);
        Load(Shop);
        Assert.Equal("250", TextOf("Cash"));
    }

    [Fact]
    public void CoinAndVideoItemsStayLockedUntilTheirKeyIsSaved()
    {
        // Saving the video key in advance unlocks outfit2 without a video, while item 3 stays
        // locked.
        PlayerPrefs.SetInt("outfit2_Item_video", 1);
        Load(Shop);
        ShowItem(3);
        Assert.False(Get<Items_>("3").Item_Status);
        Assert.True(Shown("Lock"));
        ShowItem(2);
        Assert.True(Get<Items_>("outfit2").Item_Status);
        Assert.False(Shown("Lock"));

        // Auto_Unlock_ writes HAS_SNIPER, and a fresh load reads it back as unlocked.
        Get<Items_>("3").Auto_Unlock_();
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.HAS_SNIPER));
        Load(Shop);
        ShowItem(3);
        Assert.True(Get<Items_>("3").Item_Status);
    }

    [Fact]
    public void BuyingWithAnEqualBalanceOpensTheItemForGood()
    {
        Load(Shop);
        ShowItem(3);
        Do("Button_Click");
        Assert.Equal("1000", TextOf("UnlockPrice"));

        Do("Unlock_Button");
        // A 1000-coin price against a 1000-coin balance succeeds and leaves 0, so an equal balance
        // is enough.
        Assert.Equal(0, Coins);
        Assert.True(Shown("Success_"));
        Assert.False(Shown("Lock"));
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.HAS_SNIPER));

        Do("Cancel");
        Assert.False(Shown("UnlockDialogue"));
    }

    [Fact]
    public void ABowBoughtWithCoinsIsOwnedAndDrawnInPlay()
    {
        Load(Shop);
        // Two free-coin videos of 500 each raise the seeded 1000 to 2000, which is exactly the
        // price of the item two steps in.
        Do("GetFree_Coins_Video_", "WatchRewardedVideo_Ad", "GetFree_Coins_Video_", "WatchRewardedVideo_Ad");
        ShowItem(2);
        Do("Button_Click", "Unlock_Button", "Cancel", "PlayBtn", "showObjectiveScreenOKButton", "ObjectiveOkButtonPressed", "changeWeapon");
        Assert.Equal(0, Coins);
        Assert.Equal(WeaponType.BowArrow, WeaponManager.Instance.getCurrentWeaponType());
        Assert.True(Shown("BowInHand"));
    }

    [Fact]
    public void BuyingWithTooFewCoinsShowsNotEnoughCash()
    {
        Load(Shop);
        ShowItem(4);
        Do("Button_Click", "Unlock_Button");
        Assert.True(Shown("NotEnoughCash_"));
        // The failed purchase leaves both the balance and the lock untouched.
        Assert.Equal(1000, Coins);
        Assert.False(Get<Items_>("outfit1").Item_Status);
    }

    [Fact]
    public void AWatchedVideoOpensTheVideoItemForGood()
    {
        Load(Shop);
        ShowItem(5);
        Do("Button_Click");
        Assert.True(Shown("WatchVideoDialogue"));

        Do("WatchRewardedVideo_Ad");
        Assert.Contains("Ad: rewarded video", output.ToString());
        Assert.True(Get<Items_>("outfit2").Item_Status);
        Assert.Equal(1, PlayerPrefs.GetInt("outfit2_Item_video"));
        Assert.False(Shown("WatchVideoDialogue"));
    }

    [Fact]
    public void AFailedVideoReportShowsNoVideo()
    {
        Load(Shop);
        ShowItem(5);
        Do("Button_Click");
        // A false reward report shows the no-video dialog and grants nothing.
        Get<CurrentCash>("CurrentCash").Rewarding_Player(false);
        Assert.True(Shown("NoVideoDialogue"));
        Assert.False(Get<Items_>("outfit2").Item_Status);
    }

    [Fact]
    public void AFreeCoinsVideoAddsItsAmountAndShowsIt()
    {
        Load(Shop);
        Do("GetFree_Coins_Video_");
        Assert.True(Shown("WatchVideoDialogue"));
        Do("WatchRewardedVideo_Ad");
        Assert.Equal(1500, Coins);
        Assert.Equal("1500", TextOf("Cash"));

        // The +500 donor label is read after a 0.3 s wait rather than at once.
        Do("wait 0.3");
        Assert.True(Shown("CoinsDonor"));
        Assert.Equal("+500", TextOf("CoinsDonor"));
    }

    [Fact]
    public void GemsDialogShowsAndHidesAndAPaidPurchaseAddsCoins()
    {
        Load(Shop);
        Do("purchaseGemsWindow");
        // The open purchase dialog sits at x 0. After a paid purchase it is moved back to x -1000.
        Assert.Equal(0, Get<RectTransform>("PurchaseDialog").anchoredPosition.x);

        // The purchased amount goes straight onto the coin balance: 1000 + 500 = 1500.
        Get<CurrentCash>("CurrentCash").addPurchasedGems(500);
        Do("wait 0.3");
        Assert.Equal(1500, Coins);
        Assert.Equal("+500", TextOf("CoinsDonor"));
        Assert.Equal(-1000, Get<RectTransform>("PurchaseDialog").anchoredPosition.x);
    }
}
