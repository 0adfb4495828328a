/*
 * Checks the level list scene: the total saved from the scene's active levels, the locks past the
 * unlocked count, and the delayed load that follows a selection.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests : GameTest
{
    [Fact]
    public void LevelListCountsActiveLevelsAndLocksThosePastTheUnlockedCount()
    {
        PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT, 2);
        Load(PrefsConstants.LEVEL_SELECTION_SCENE_NAME);

        Assert.Equal(3, PlayerPrefs.GetInt(PrefsConstants.TOTAL_LEVELS));
        // Locks are numbered from 1 and select buttons from 0, so Lock3 and selectLevel 2 are the
        // same locked third level.
        Assert.False(Shown("Lock1"));
        Assert.False(Shown("Lock2"));
        Assert.True(Shown("Lock3"));
        Assert.True(Usable("selectLevel 1"));
        Assert.False(Usable("selectLevel 2"));
    }

    [Fact]
    public void SelectingALevelSavesItAndLoadsWeaponsOrHorsesAfterTheDelay()
    {
        Load(PrefsConstants.LEVEL_SELECTION_SCENE_NAME);
        // The choice is saved at once, but the scene changes only after about 0.4 s, with an ad.
        // Level 0 goes to weapon selection and level 2 to horse selection.
        Do("selectLevel 0");
        Assert.Equal(0, PlayerPrefs.GetInt(PrefsConstants.SELECTED_LEVEL, -1));
        Assert.True(Shown("LoadingImage"));
        Assert.Equal(PrefsConstants.LEVEL_SELECTION_SCENE_NAME, Scene);

        Do("wait 0.4");
        Assert.Contains("Ad: IronSource/AdMob interstitial", output.ToString());
        Assert.Equal(PrefsConstants.WEAPON_SELECTION_SCENE_NAME, Scene);

        PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT, 3);
        Load(PrefsConstants.LEVEL_SELECTION_SCENE_NAME);
        Do("selectLevel 2", "wait 0.4");
        Assert.Equal(PrefsConstants.HORSE_SELECTION_SCENE_NAME, Scene);
    }

    [Fact]
    public void BackGoesToTheMainMenu()
    {
        Load(PrefsConstants.LEVEL_SELECTION_SCENE_NAME);
        Do("backToMainMenu");
        Assert.Equal(PrefsConstants.MAIN_MENU_SCENE_NAME, Scene);
    }
}
