using Xunit;
using UnityEngine;

public class LevelSelectionTests : GameTest
{
    [Fact]
    public void LevelListCountsActiveLevelsAndLocksThosePastTheUnlockedCount()
    {
        PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT, 2);
        Load(PrefsConstants.LEVEL_SELECTION_SCENE_NAME);

        Assert.Equal(3, PlayerPrefs.GetInt(PrefsConstants.TOTAL_LEVELS));
        Assert.False(Shown("Lock1"));
        Assert.False(Shown("Lock2"));
        Assert.True(Shown("Lock3"));
        Assert.True(Usable("selectLevel 1"));
        Assert.False(Usable("selectLevel 2"));
    }
}
