/*
 * Checks a level's life cycle in the gameplay scene: set-up from the saved level, the objective
 * screen and timer, destination, kill and action tasks, and an end that saves the result and loads
 * the end scene. Tests reach the level's data through Level to mark tasks done or add listeners.
 * They read outcomes from the screens shown, the scene name and PlayerPrefs. EndedScreen falls
 * back to -1, so an unsaved result is not mistaken for screen 0.
 */
using MalbersAnimations;
using UnityEngine;
using Xunit;

public class LevelPlayTests : GameTest
{
    static int EndedScreen { get { return PlayerPrefs.GetInt(PrefsConstants.GAME_ENDED_SCREEN, -1); } }

    [Fact]
    public void LevelStartSetsUpTheSavedLevel()
    {
        Play(0);
        // Level 0 shows only its own root, props and first destination. It sets the help text and
        // skybox, puts the player at x 10 and the horse at x 12, and keeps the timer stopped.
        Assert.True(Shown("Level1"));
        Assert.False(Shown("Level2"));
        Assert.True(Shown("Props1"));
        Assert.True(Shown("Destination1_1"));
        Assert.False(Shown("Destination1_2"));
        Assert.Equal("Ride to point 1", TextOf("HelpPanelText"));
        Assert.Equal(10, Obj("Player").transform.position.x);
        Assert.True(Shown("Horse"));
        Assert.Equal(12, Obj("Horse").transform.position.x);
        Assert.Equal("/ 2", TextOf("DeerTotal"));
        Assert.False(Shown("WolfQuest"));
        Assert.True(Shown("ObjectiveScreen"));
        Assert.False(Timer.Instance.isTimerStart);
        Assert.Equal("Sky1", RenderSettings.skybox.name);

        // Loading level 1 in the same test swaps the horse for the dragon and shows both of its
        // destinations at once.
        Play(1);
        Assert.True(Shown("Dragon"));
        Assert.False(Shown("Horse"));
        Assert.True(Shown("Destination2_1"));
        Assert.True(Shown("Destination2_2"));
    }

    [Fact]
    public void ObjectiveIsTypedThenOkResumesTheTimerTheAnimalsAndTheHelp()
    {
        Play(0);
        Assert.False(Get<AnimalAIControl>("Deer1").enabled);
        Assert.False(Shown("ObjectiveOkButtonPressed"));
        Do("wait 3");
        // The objective is typed out over about 3 s, and only then does its OK button replace the
        // other button.
        Assert.Equal(Level.objectiveTextLines, TextOf("ObjectiveText"));
        Assert.True(Shown("ObjectiveOkButtonPressed"));
        Assert.False(Shown("showObjectiveScreenOKButton"));

        Do("ObjectiveOkButtonPressed");
        Assert.False(Shown("ObjectiveScreen"));
        Assert.True(Timer.Instance.isTimerStart);
        Assert.True(Get<AnimalAIControl>("Deer1").enabled);
        Assert.False(Shown("HelpScreen"));
        // The start help follows 2.6 s after OK.
        Do("wait 2.6");
        Assert.True(Shown("HelpScreen"));
    }

    [Fact]
    public void TimerCountsDownInMinutesAndSecondsAcrossTheMinute()
    {
        StartPlay(1);
        // Level 1 shows 01 : 59 at the start. After 59 s it reads 01 : 00, and one more second
        // crosses to 00 : 59, with both fields kept at two digits.
        Assert.Equal("01 : 59", TextOf("Timer"));
        Do("wait 59");
        Assert.Equal("01 : 00", TextOf("Timer"));
        Do("wait 1");
        Assert.Equal("00 : 59", TextOf("Timer"));
    }

    [Fact]
    public void TimeUpWithTasksLeftEndsTheLevelAsTimesUp()
    {
        StartPlay(2);
        // At 60 s with tasks left, level 2 shows times-up and, a second later, loads the end scene
        // with ended screen 2.
        Do("wait 60");
        Assert.True(Shown("TimesUpScreen"));
        Do("wait 1");
        Assert.Equal(PrefsConstants.GAME_COMPLETE_SCENE_NAME, Scene);
        Assert.Equal(2, EndedScreen);
    }

    [Fact]
    public void TimeUpWithAllTasksDoneCompletesTheLevel()
    {
        StartPlay(2);
        // Marking action 0 and destination 0 done by hand makes the same time-up count as a
        // completion.
        Level.actionsToPerform[0].isActionPerformedYet = true;
        Level.destinationPointsWithProps[0].isDestinationCoveredOnce = true;
        Do("wait 60");
        Assert.True(Shown("GameCompletedScreen"));
        Assert.False(Shown("TimesUpScreen"));
    }

    [Fact]
    public void DestinationsAreCoveredInTurnAndTheLastCompletesTheLevel()
    {
        StartPlay(0);
        bool covered = false;
        Level.destinationPointsWithProps[0].onDestinationCoveredEvent.AddListener(() => covered = true);
        // Covering point 1_1 raises its event, hides it, shows 1_2 and updates the help text.
        Do("mount", "kill Deer", "kill Deer", "enter Destination1_1");
        Assert.True(covered);
        Assert.False(Shown("Destination1_1"));
        Assert.True(Shown("Destination1_2"));
        Assert.Equal("Ride to point 2", TextOf("HelpPanelText"));

        Do("enter Destination1_2", "wait 1.9");
        // The completed screen comes between 1.9 and 2.1 s after the last point.
        Assert.False(Shown("GameCompletedScreen"));
        Do("wait 0.2");
        Assert.True(Shown("GameCompletedScreen"));
    }

    [Fact]
    public void AllAtOnceTheEnteredPointIsTheOneCovered()
    {
        StartPlay(1);
        // Level 1 shows its points together, so whichever one is entered is the one marked
        // covered.
        Do("mount", "enter Destination2_2");
        Assert.False(Shown("Destination2_2"));
        Assert.True(Shown("Destination2_1"));
        Assert.True(Level.destinationPointsWithProps[1].isDestinationCoveredOnce);
        Assert.False(Level.destinationPointsWithProps[0].isDestinationCoveredOnce);
    }

    [Fact]
    public void ReachingTheLastPointOnTheWrongAnimalDoesNotCompleteUntilTheRightOneComes()
    {
        StartPlay(2);
        Do("mount", "act Jump");
        Obj("Dragon").SetActive(true);
        // After the jump action, the dragon is made to enter the last point directly. Every point
        // then counts as covered, yet the level waits until the player's own ride enters.
        EngineLoop.Trigger(Obj("Destination3_1"), Get<Collider>("Dragon"), true);
        Do("wait 3");
        Assert.False(Shown("GameCompletedScreen"));
        Assert.True(DestinationPointManager.Instance.isAllDestinationPointsCovered());

        Do("enter Destination3_1", "wait 2.1");
        Assert.True(Shown("GameCompletedScreen"));
    }

    [Fact]
    public void KillsOnTheLevelsAnimalCountDownAndTheLastCompletes()
    {
        StartPlay(1);
        // Mounted, and after both points and the Fly action, the single wolf kill shows 1 and
        // completes the level about 2 s later.
        Do("mount", "enter Destination2_1", "enter Destination2_2", "act Fly", "kill Wolf");
        Assert.Equal("1", TextOf("WolfKilled"));
        Do("wait 2.1");
        Assert.True(Shown("GameCompletedScreen"));
    }

    [Fact]
    public void KillsAndActionsOnFootDoNotCount()
    {
        StartPlay(1);
        // On foot, neither the kill nor the Fly action counts, and the kill target stays at 1.
        Do("kill Wolf", "act Fly");
        Assert.Equal("0", TextOf("WolfKilled"));
        Assert.Equal(1, Level.animalsToKill[0].countOfAnimalsToKill);
        Assert.False(Level.actionsToPerform[0].isActionPerformedYet);
    }

    [Fact]
    public void AnActionMarksItselfRaisesItsEventAndCompletesWhenAllIsDone()
    {
        StartPlay(2);
        bool raised = false;
        Level.actionsToPerform[0].actionPerformedEvent.AddListener(() => raised = true);
        Do("mount", "enter Destination3_1", "act Jump");
        Assert.True(raised);
        Assert.True(Level.actionsToPerform[0].isActionPerformedYet);
        Do("wait 2.1");
        Assert.True(Shown("GameCompletedScreen"));
    }

    [Fact]
    public void CompletingAddsCoinsUnlocksTheNextLevelAndLoadsTheEndScreen()
    {
        StartPlay(0);
        // Completing level 0 adds 1500 coins and sets the unlocked count to 2 from nothing saved.
        // About a second later it loads the end scene with ended screen 0.
        GameController.Instance.GameCompleted();
        Assert.Equal(1500, PlayerPrefs.GetFloat(PrefsConstants.TOTAL_COINS));
        Assert.Equal(2, PlayerPrefs.GetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT));
        Do("wait 1.1");
        Assert.Equal(PrefsConstants.GAME_COMPLETE_SCENE_NAME, Scene);
        Assert.Equal(0, EndedScreen);
    }

    [Fact]
    public void OnlyTheHighestUnlockedLevelUnlocksAnother()
    {
        // Level 0 is below the 2 unlocked, so it unlocks nothing. Level 2 with 3 of 3 unlocked
        // stays at 3.
        PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT, 2);
        PlayerPrefs.SetInt(PrefsConstants.TOTAL_LEVELS, 3);
        StartPlay(0);
        GameController.Instance.GameCompleted();
        Assert.Equal(2, PlayerPrefs.GetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT));

        PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT, 3);
        StartPlay(2);
        GameController.Instance.GameCompleted();
        Assert.Equal(3, PlayerPrefs.GetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT));
    }

    [Fact]
    public void DeathFailsTheLevel()
    {
        StartPlay(0);
        int deaths = 0;
        PlayerHealthManager.Instance.onPlayerDeathEvent.AddListener(() => deaths++);
        // The later hurt after death raises no second death event.
        Do("hurt 100", "hurt 10");
        Assert.Equal(1, deaths);
        Assert.True(Shown("GameFailedScreen"));
        Do("wait 1");
        Assert.Equal(PrefsConstants.GAME_COMPLETE_SCENE_NAME, Scene);
        Assert.Equal(1, EndedScreen);
    }
}
