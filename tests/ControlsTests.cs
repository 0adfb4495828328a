/*
 * Drives the gameplay scene through the host's named commands and checks the controls: pausing,
 * health, mounting, weapon cycling, help prompts, trigger zones, the quest panel, sounds and
 * button cooldowns. Each test loads a level with Play, which leaves the objective screen up, or
 * StartPlay, which also presses through it. It then runs commands with Do and reads the state back
 * from scene objects found by name, from the scripts' static Instance objects and from
 * PlayerPrefs. Many checks depend on the order of commands and on the waits between them, because
 * helper texts, input holds and button cooldowns are timed.
 */
using MalbersAnimations;
using MalbersAnimations.HAP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ControlsTests : GameTest
{
    /// <summary>
    /// A property rather than a cached field, so each read searches the scene that is loaded at
    /// that moment.
    /// </summary>
    static RiderCombat Rider { get { return Get<RiderCombat>("Player"); } }

    [Fact]
    public void PauseSlowsAndMutesWithAlternatingAdsAndTheMenuResumesRestartsOrLeaves()
    {
        StartPlay(0);
        Do("pauseButtonPressed");
        // Pausing slows time to 0.01 instead of stopping it, and mutes all audio through the
        // listener volume.
        Assert.Equal(0.01f, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("PauseScreen"));
        // The first pause shows the interstitial and the next pause shows the pause video. The
        // base class clears the alternation flag before each test, so the first pause always gets
        // the interstitial.
        Assert.Contains("Ad: IronSource/AdMob interstitial", output.ToString());

        Do("resumeButtonPressed");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseScreen"));
        Do("pauseButtonPressed");
        Assert.Contains("Ad: pause video", output.ToString());

        // Restart pauses nothing: time is back at 1 and the objective screen shows again, as on a
        // freshly loaded level.
        Do("restartButtonPressed");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("ObjectiveScreen"));
        // Leaving from the pause menu must also lift the mute, so the main menu plays at volume 1.
        Do("pauseButtonPressed", "backToMainMenu");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(PrefsConstants.MAIN_MENU_SCENE_NAME, Scene);
    }

    [Fact]
    public void HurtLowersHealthAndTheDamagedStateClearsTheFlagUntilDeath()
    {
        // Play without StartPlay is enough here, since damage is applied while the objective
        // screen is still up.
        Play(0);
        Do("hurt 30");
        // The fill's x scale is the remaining health fraction. Taking 30 from a full bar leaves
        // 0.7, and a further 70 below brings it to zero.
        Assert.Equal(0.7f, Obj("HealthFill").transform.localScale.x, 3);
        Assert.True(Get<Animator>("Player").GetBool(PlayerAnimTag.Damaged));
        // A tenth of a second is enough for the damaged state to clear both the manager's damaged
        // flag and the animator's Damaged bool.
        Do("wait 0.1");
        Assert.False(PlayerHealthManager.Instance.damaged);
        Assert.False(Get<Animator>("Player").GetBool(PlayerAnimTag.Damaged));

        Do("hurt 70");
        Assert.True(PlayerHealthManager.Instance.playerDied);
        Assert.True(Get<Animator>("Player").GetBool(PlayerAnimTag.Death));
    }

    [Fact]
    public void WhileMountedTheAnimalsDamageIsThePlayers()
    {
        Play(0);
        // While mounted, 50 damage lands on the player, so the fill reads 0.5. The horse's life
        // equals the player's remaining 50, and its own bar stays hidden.
        Do("mount", "hurt 50");
        Assert.Equal(0.5f, Obj("HealthFill").transform.localScale.x, 3);
        Assert.Equal(50, Get<Animal>("Horse").life);
        Assert.False(Shown("HorseLifeBar"));

        Do("dismount");
        // Dismounting gives the horse back its own life of 300 and shows its bar again.
        Assert.Equal(300, Get<Animal>("Horse").life);
        Assert.True(Shown("HorseLifeBar"));
    }

    [Fact]
    public void MountingSwapsControlsInputAndMarkers()
    {
        Play(0);
        Assert.True(Shown("Horse Marker"));
        Do("mount");
        Assert.True(Shown("AnimalControls"));
        Assert.True(Get<MalbersInput>("Horse").enabled);
        // Mounted, the horse marker and the Arrow hide, while the animal controls show and the
        // horse's input component turns on.
        Assert.False(Shown("Horse Marker"));
        Assert.False(Shown("Arrow"));

        Do("jumpButton");
        Assert.True(Get<Animal>("Horse").Jump);

        Do("dismount");
        Assert.False(Shown("AnimalControls"));
        Assert.True(Shown("Horse Marker"));
        Assert.True(Shown("Arrow"));
        // After dismounting, the marker returns with the sprite named playerMarker.
        Assert.Equal("playerMarker", Get<Image>("Horse Marker").sprite.name);
    }

    [Fact]
    public void AnimalButtonsHoldAndReleaseTheirInputsAndStepTheSpeed()
    {
        Play(0);
        Do("mount");
        var horse = Get<Animal>("Horse");
        // The speed button's sprite names the current gait, and the level starts at walk.
        Assert.Equal("walk", Get<Image>("speedButton").overrideSprite.name);
        Do("jumpButton", "attack1Button", "actionButton");
        Assert.True(horse.Jump && horse.Attack1 && horse.Action);
        // Each button holds its input for its own time. Attack1 is released within 0.3 s, while
        // Jump is still held then and clears only within the next second.
        Do("wait 0.3");
        Assert.False(horse.Attack1);
        Assert.True(horse.Jump);
        Do("wait 1");
        Assert.False(horse.Jump);

        // One press steps the gait from walk to trot, and the sprite follows.
        Do("speedButton");
        Assert.Equal(Animal.Ground.trot, horse.AnimalCurrentSpeed);
        Assert.Equal("trot", Get<Image>("speedButton").overrideSprite.name);

        Do("changeAnimalInput");
        Assert.True(Get<MalbersInput>("Horse").CameraBaseInput);
        // The 1 s wait is needed because a pressed control is not usable again at once (see the
        // last test), so an earlier second press would be ignored.
        Do("wait 1", "changeAnimalInput");
        Assert.False(Get<MalbersInput>("Horse").CameraBaseInput);
    }

    [Fact]
    public void ChangingWeaponsDrawsEachOwnedOneThenNone()
    {
        Play(0);
        // The first change draws the sword into the Left holder, shows the crosshair and the sword
        // shoot sprite, and locks the change button until a wait.
        Do("changeWeapon");
        Assert.True(Shown("SwordInHand"));
        Assert.True(Shown("Crosshair"));
        Assert.Equal("SwordShoot", Get<Image>("shootButton").overrideSprite.name);
        Assert.Equal("Left", Rider.DrawnHolder);
        Assert.False(Usable("changeWeapon"));

        // After 1 s the button works again, and the gun replaces the sword in the Right holder.
        Do("wait 1", "changeWeapon");
        Assert.False(Shown("SwordInHand"));
        Assert.True(Shown("GunInHand"));
        Assert.Equal("Right", Rider.DrawnHolder);
        Do("toggleAiming");
        Assert.True(Shown("AimMark"));
        Assert.True(Rider.IsAiming);

        // With the sword and gun both used, a third change puts the weapon away, so no holder is
        // drawn and the type is None.
        Do("wait 1", "changeWeapon");
        Assert.False(Shown("GunInHand"));
        Assert.False(Shown("Crosshair"));
        Assert.Equal("", Rider.DrawnHolder);
        Assert.Equal(WeaponType.None, WeaponManager.Instance.getCurrentWeaponType());
    }

    [Fact]
    public void FirstWeaponFromTheShopLeadsTheOrderOfOwnedWeapons()
    {
        // FIRST_SELECTABLE_WEAPON 1 with the sniper owned makes the cycle start at the gun, then
        // run through sword and sniper and end at None. The bow icon stays hidden.
        PlayerPrefs.SetInt(PrefsConstants.FIRST_SELECTABLE_WEAPON, 1);
        PlayerPrefs.SetInt(PrefsConstants.HAS_SNIPER, 1);
        Play(0);
        Assert.False(Shown("BowIcon"));
        Assert.True(Shown("SniperIcon"));
        var order = new System.Collections.Generic.List<WeaponType>();
        for (int i = 0; i < 4; i++)
        {
            // Each change is followed by a 1 s wait, so the change button is usable before the
            // next loop presses it.
            Do("changeWeapon", "wait 1");
            order.Add(WeaponManager.Instance.getCurrentWeaponType());
        }
        Assert.Equal(new[] { WeaponType.Gun, WeaponType.Sword, WeaponType.Sniper, WeaponType.None }, order);
    }

    [Fact]
    public void SniperZoomAimsAndResetPutsTheWeaponAway()
    {
        // Value 3 puts the sniper first, so a single change draws it before the zoom is toggled.
        PlayerPrefs.SetInt(PrefsConstants.FIRST_SELECTABLE_WEAPON, 3);
        PlayerPrefs.SetInt(PrefsConstants.HAS_SNIPER, 1);
        Play(0);
        Do("changeWeapon", "toggleSniperZoom");
        Assert.True(Shown("SniperScope"));
        Assert.True(Shown("AimMark"));
        Assert.True(WeaponManager.Instance.isSniperZoomed());

        // A reset undoes the zoom and the aiming together and holsters the weapon.
        Do("resetCurrentWeapon");
        Assert.False(Shown("AimMark"));
        Assert.False(Rider.IsAiming);
        Assert.Equal(WeaponType.None, WeaponManager.Instance.getCurrentWeaponType());
        Assert.False(Shown("SniperInHand"));
    }

    [Fact]
    public void AttackHelpFollowsTheWeaponOnceAndAPressOnTheHighlightHidesIt()
    {
        Play(0);
        // In the hunt zone, mounted, the first hint asks for a weapon, and the change button gets
        // an animator controller that highlights it.
        Do("mount", "enter HuntZone1");
        Assert.Equal("Tap to choose a weapon", TextOf("AttackHelpText"));
        Assert.NotNull(Get<Animator>("changeWeapon").runtimeAnimatorController);

        // Drawing a weapon hides the hint and removes that animator from the button. After 2 s a
        // hint for the drawn weapon appears, and the shoot button gets the highlight.
        Do("changeWeapon", "wait 1");
        Assert.False(Shown("AttackHelpText"));
        Assert.Null(Get<Animator>("changeWeapon"));
        Do("wait 2");
        Assert.Equal("Tap to swing your sword", TextOf("AttackHelpText"));
        Assert.NotNull(Get<Animator>("shootButton"));

        Do("shootButton", "wait 1.1", "changeWeapon", "wait 3", "toggleAiming", "wait 3.1");
        Assert.Equal("Tap to fire", TextOf("AttackHelpText"));
        // Each weapon's hint shows once. Cycling past None back to the sword after firing the gun
        // brings no hint, so the text hides.
        Do("shootButton", "wait 1.1", "wait 1", "changeWeapon", "wait 1", "changeWeapon", "wait 3.1");
        Assert.False(Shown("AttackHelpText"));

        Do("enter ChaseZone1");
        // The chase zone has its own hint, which clears after about 3 s.
        Assert.Equal("Chase the animal to hunt it", TextOf("AttackHelpText"));
        Do("wait 3.1");
        Assert.False(Shown("AttackHelpText"));
    }

    [Fact]
    public void StartHelpShowsEachControlUntilUsedAndSavesIt()
    {
        StartPlay(0);
        // The first start hint appears 2.6 s after OK. The change button is moved under HelpScreen
        // and given a highlight animator.
        Do("wait 2.6");
        Assert.Equal("Tap to change your weapon", TextOf("HelpScreenText"));
        Assert.Equal("HelpScreen", Obj("changeWeapon").transform.parent.name);
        Assert.NotNull(Get<Animator>("changeWeapon"));

        // Using the control closes the help, moves the button back under Canvas and saves a flag
        // keyed START_HELP_SHOWN_ONCE plus an underscore and the button name.
        Do("changeWeapon", "wait 2");
        Assert.False(Shown("HelpScreen"));
        Assert.Equal("Canvas", Obj("changeWeapon").transform.parent.name);
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.START_HELP_SHOWN_ONCE + "_changeWeapon"));

        Do("mount", "wait 1");
        Assert.Equal("Tap to jump", TextOf("HelpScreenText"));
        Do("jumpButton", "wait 2", "wait 1.6");
        Assert.Equal("Jump over fences to take short cuts", TextOf("HelpScreenText"));
        // Jump has a second line about fences. Its flag is still 0 after the first press and
        // becomes 1 only once jump is pressed while that second line shows.
        Assert.Equal(0, PlayerPrefs.GetInt(PrefsConstants.START_HELP_SHOWN_ONCE + "_jumpButton"));
        Do("jumpButton", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsConstants.START_HELP_SHOWN_ONCE + "_jumpButton"));

        Do("wait 1.6");
        Assert.Equal("Tap to change your speed", TextOf("HelpScreenText"));
        // The OK button dismisses the next hint, about speed, without the speed control being
        // used.
        Do("helpTextOkButton", "wait 0.1");
        Assert.False(Shown("HelpScreen"));
    }

    [Fact]
    public void SavedHelpIsNotQueuedAgainAndAHiddenControlLeavesTheQueue()
    {
        // Saving the flag in advance keeps changeWeapon out of the queue. Dismounting right after
        // mounting hides the jump and speed controls and drops their hints, so nothing shows after
        // 3 s.
        PlayerPrefs.SetInt(PrefsConstants.START_HELP_SHOWN_ONCE + "_changeWeapon", 1);
        StartPlay(0);
        Do("mount", "dismount", "wait 3");
        Assert.False(Shown("HelpScreen"));
    }

    [Fact]
    public void TriggerZonesFireOnceUntilLeftAndHintRidingOnFoot()
    {
        Play(0);
        int entries = 0, exits = 0;
        // These listeners count raw entries and exits of the zone.
        Get<TriggerHandler>("ChaseZone1").TriggerEnterEvent.AddListener(() => entries++);
        Get<TriggerHandler>("ChaseZone1").TriggerExitEvent.AddListener(() => exits++);
        Do("enter ChaseZone1");
        // On foot, the chase zone hints to mount instead of to chase.
        Assert.Equal("Get on your animal to ride", TextOf("AttackHelpText"));
        Do("enter ChaseZone1", "exit ChaseZone1", "enter ChaseZone1");
        // A second enter while already inside is ignored, so enter, enter, exit, enter gives 2
        // entries and 1 exit.
        Assert.Equal(2, entries);
        Assert.Equal(1, exits);
    }

    [Fact]
    public void QuestLinesStackAndTheHelpToggleOpensAndShutsThePanel()
    {
        Play(1);
        // Level 1 has one wolf. Its quest line sits at y -60, and the background grows to a height
        // of 80 to hold the lines.
        Assert.Equal("/ 1", TextOf("WolfTotal"));
        Assert.Equal(-60, Get<RectTransform>("WolfQuest").anchoredPosition.y);
        Assert.Equal(80, Get<RectTransform>("QuestBackground").sizeDelta.y);

        var panel = Get<Animator>("HelpPanel");
        Assert.True(panel.GetBool("isOpen"));
        Do("toggleGamePlayHelp");
        Assert.False(panel.GetBool("isOpen"));
        Do("toggleGamePlayHelp");
        Assert.True(panel.GetBool("isOpen"));

        Do("toggleGamePlayHelp");
        // Setting new help text while the panel is shut reopens it with that text.
        ObjectiveManager.Instance.setGamePlayHelpText("Find the wolf");
        Assert.True(panel.GetBool("isOpen"));
        Assert.Equal("Find the wolf", TextOf("HelpPanelText"));
    }

    [Fact]
    public void SoundsPlayAndStopAndAPressedControlRests()
    {
        Play(0);
        Do("mount", "enter Destination1_1");
        var sources = Obj("Sounds").GetComponents<AudioSource>();
        // Sounds carries several sources. Index 1 starts on reaching a destination, and index 0 is
        // the button sound, which playSound with false stops.
        Assert.True(sources[1].isPlaying);
        BasicSoundsManager.Instance.playSound(BasicSoundType.ButtonSound);
        Assert.True(sources[0].isPlaying);
        BasicSoundsManager.Instance.playSound(BasicSoundType.ButtonSound, false);
        Assert.False(sources[0].isPlaying);

        Do("changeAnimalInput");
        Assert.False(Usable("changeAnimalInput"));
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(Obj("jumpButton"));
        // The delay is applied with the jump button selected. After the 1 s wait both it and
        // changeAnimalInput, locked by its press above, are usable again.
        CommonEventManager.Instance.buttonInteractionDelay(1);
        Do("wait 1");
        Assert.True(Usable("changeAnimalInput"));
        Assert.True(Usable("jumpButton"));
    }
}
