/*
 * Drives the main menu scene: the one-time bonus dialog, the play button's loading image and ad
 * before level selection, and the link buttons. Each is checked through shown objects and the
 * printed output.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void FirstStartOffersTheBonusUntilItIsClaimed()
    {
        Load(PrefsConstants.MAIN_MENU_SCENE_NAME);
        Assert.True(Shown("ClaimDialog"));

        Do("claimBonus");
        Assert.False(Shown("ClaimDialog"));
        Assert.True(Shown("CoinsAnimText"));

        // Reloading the menu after the claim must not offer the bonus again, so the claim outlives
        // the scene.
        Load(PrefsConstants.MAIN_MENU_SCENE_NAME);
        Assert.False(Shown("ClaimDialog"));
    }

    [Fact]
    public void PlayShowsLoadingAndAnAdThenTheLevelList()
    {
        Load(PrefsConstants.MAIN_MENU_SCENE_NAME);
        Host.Click("playButtonClicked");
        Assert.True(Shown("LoadingImage"));
        Assert.Contains("Ad: Chartboost interstitial", output.ToString());

        // One frame step is enough for level selection to replace the menu.
        EngineLoop.Step(Host.FrameTime);
        Assert.Equal(PrefsConstants.LEVEL_SELECTION_SCENE_NAME, Scene);
    }

    [Fact]
    public void LinksOpenTheStudioPages()
    {
        Load(PrefsConstants.MAIN_MENU_SCENE_NAME);
        Do("moreAppsClicked", "rateUSClicked", "PrivacyClicked");
        Assert.Contains("Open URL: http://studio.example/apps.html", output.ToString());
        Assert.Contains("Open URL: http://studio.example/rate.html", output.ToString());
        Assert.Contains("Open URL: http://studio.example/privacy.html", output.ToString());
    }
}
