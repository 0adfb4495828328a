/*
 * Checks the end-of-level scene: the screen it shows after the rate dialog, the dialog's
 * every-third-visit rhythm, the counting coin total and where its buttons lead. Visit loads the
 * scene directly, and the screen and level it works from come from PlayerPrefs set by the test or
 * by an earlier Play.
 */
using UnityEngine;
using Xunit;

public class EndScreenTests : GameTest
{
    static void Visit()
    {
        Load(PrefsConstants.GAME_COMPLETE_SCENE_NAME);
    }

    [Fact]
    public void RateDialogLeadsToTheSavedScreenWhoseCoinsCountUpWithATick()
    {
        Visit();
        Assert.True(Shown("RateDialog"));
        Assert.False(Shown("GameCompleteScreen"));
        // With nothing saved, the screen after the dialog is the game-complete one, and Yes opens
        // the rate page first.
        Do("RateDialogYesButton_YesButton_OnClickListener");
        Assert.Contains("Open URL: http://studio.example/rate.html", output.ToString());
        Assert.True(Shown("GameCompleteScreen"));
        // The count starts at 5 with a ticking sound and reaches 1500 within 10 s, when the tick
        // stops.
        Assert.Equal("5", TextOf("Coins"));
        Assert.True(Get<AudioSource>("Coins").isPlaying);
        Do("wait 10");
        Assert.Equal("1500", TextOf("Coins"));
        Assert.False(Get<AudioSource>("Coins").isPlaying);
    }

    [Fact]
    public void EveryThirdVisitStartsWithTheRateDialog()
    {
        PlayerPrefs.SetInt(PrefsConstants.GAME_ENDED_SCREEN, (int)GameEndedScreensEnum.GAME_FAILED);
        // Visits are counted across loads. The first shows the dialog, the next two go straight to
        // the saved screen, and the fourth shows the dialog again.
        Visit();
        Do("RateDialogNoButton_NoButton_OnClickListener");
        Assert.True(Shown("GameFailedScreen"));
        PlayerPrefs.SetInt(PrefsConstants.GAME_ENDED_SCREEN, (int)GameEndedScreensEnum.TIMES_UP);
        Visit();
        Assert.False(Shown("RateDialog"));
        Assert.True(Shown("TimesUpScreen"));
        Visit();
        Assert.False(Shown("RateDialog"));
        Visit();
        Assert.True(Shown("RateDialog"));
        Assert.False(Shown("TimesUpScreen"));
    }

    [Fact]
    public void ButtonsRestartGoOnOrLeave()
    {
        Play(0);
        Visit();
        // From level 0, nextLevel loads gameplay with level 1 selected, and restart below keeps
        // level 1.
        Do("RateDialogNoButton_NoButton_OnClickListener", "nextLevel");
        Assert.Equal(PrefsConstants.GAME_PLAY_SCENE_NAME, Scene);
        Assert.Equal(1, GameController.Instance.selectedLevel);
        Visit();
        Do("restartButtonPressed");
        Assert.Equal(1, GameController.Instance.selectedLevel);
        Visit();
        Do("moveToSelectionScreen");
        Assert.Equal(PrefsConstants.LEVEL_SELECTION_SCENE_NAME, Scene);
        Visit();
        Do("RateDialogNoButton_NoButton_OnClickListener", "backToMainMenu");
        Assert.Equal(PrefsConstants.MAIN_MENU_SCENE_NAME, Scene);
    }

    [Fact]
    public void NextLevelStopsAtTheLast()
    {
        PlayerPrefs.SetInt(PrefsConstants.TOTAL_LEVELS, 3);
        Play(2);
        Visit();
        // With 3 levels, moving on from level 2, the last, leaves SELECTED_LEVEL at 2.
        Do("RateDialogNoButton_NoButton_OnClickListener", "nextLevel");
        Assert.Equal(2, PlayerPrefs.GetInt(PrefsConstants.SELECTED_LEVEL));
    }
}
