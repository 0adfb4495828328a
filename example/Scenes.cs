// What each scene holds: the host builds in code the objects, components, inspector fields and
// events that the scenes of the game would hold.
using System.Linq;
using System.Reflection;
using MalbersAnimations;
using MalbersAnimations.HAP;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Each scene name is bound to the method that builds its objects, and Host.Load builds
    /// whichever one it is asked for.
    /// </summary>
    public static void Register()
    {
        EngineLoop.RegisterScene(PrefsConstants.MAIN_MENU_SCENE_NAME, MainMenu);
        EngineLoop.RegisterScene(PrefsConstants.LEVEL_SELECTION_SCENE_NAME, LevelSelection);
        EngineLoop.RegisterScene(PrefsConstants.WEAPON_SELECTION_SCENE_NAME, WeaponSelection);
        EngineLoop.RegisterScene(PrefsConstants.GAME_PLAY_SCENE_NAME, GamePlay);
        EngineLoop.RegisterScene(PrefsConstants.GAME_COMPLETE_SCENE_NAME, GameComplete);
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        // The parent is set before activation. An object made under an inactive parent is inactive
        // in the hierarchy even when its own flag is true.
        if (parent) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static Text Txt(string name, GameObject parent, string text, bool active = true)
    {
        var t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, GameObject parent, UnityAction click = null, bool active = true)
    {
        var g = Obj(name, parent, active);
        g.AddComponent<Image>();
        var b = g.AddComponent<Button>();
        // A null click leaves the button without a listener. It is used for buttons that get their
        // listeners later or that are read by another component.
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    static Toggle Tgl(string name, GameObject parent, UnityAction<bool> change, bool active = true)
    {
        var t = Obj(name, parent, active).AddComponent<Toggle>();
        t.onValueChanged.AddListener(change);
        return t;
    }

    /// <summary>
    /// Only the name is set, and the name is what Host.Print shows for an image's sprite.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    // A private field that the inspector shows.
    static FieldInfo Field(object target, string field)
    {
        // Only non-public instance fields are searched, so a public field with the same name is
        // not found.
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
    }

    /// <summary>
    /// This writes a hidden inspector field of a component. It is used below for WeaponManager's
    /// control fields.
    /// </summary>
    static void Set(object target, string field, object value) { Field(target, field).SetValue(target, value); }

    /// <summary>
    /// Every scene builds its own sound manager with two named clips.
    /// </summary>
    static BasicSoundsManager Sounds()
    {
        var sounds = Obj("Sounds").AddComponent<BasicSoundsManager>();
        sounds.buttonClickSound = new AudioClip { name = "click" };
        sounds.eventSound = new AudioClip { name = "event" };
        return sounds;
    }

    /// <summary>
    /// The loading text starts inactive, so it neither prints nor counts until its handler turns it
    /// on.
    /// </summary>
    static GameObject Loading(GameObject canvas) { return Txt("LoadingImage", canvas, "Loading...", false).gameObject; }

    static void MainMenu()
    {
        Sounds();
        var canvas = Obj("Canvas");
        var menu = Obj("MainMenu").AddComponent<MainMenuButtonHandler>();
        menu.loadingImage = Loading(canvas);
        // The claim dialog is built inactive, so "claimBonus" under it can't be clicked until the
        // dialog is shown.
        menu.claimDialog = Obj("ClaimDialog", canvas, false);
        Txt("ClaimText", menu.claimDialog, "Your first-time bonus is waiting!");
        Btn("claimBonus", menu.claimDialog, menu.claimBonus);
        menu.coinsAnimText = Txt("CoinsAnimText", canvas, "Bonus coins claimed!", false).gameObject;
        // Each button is named after the handler method it calls, so the command typed is that
        // method's name.
        Btn("playButtonClicked", canvas, menu.playButtonClicked);
        Btn("moreAppsClicked", canvas, menu.moreAppsClicked);
        Btn("rateUSClicked", canvas, menu.rateUSClicked);
        Btn("PrivacyClicked", canvas, menu.PrivacyClicked);
    }

    // Three levels, the third one a horse level, and a fourth that is not out yet (inactive).
    static void LevelSelection()
    {
        Sounds();
        var canvas = Obj("Canvas");
        var manager = Obj("LevelSelectionManager").AddComponent<LevelSelectionManager>();
        manager.loadingImage = Loading(canvas);
        manager.levelParent = Obj("Levels", canvas);
        for (int i = 0; i < 4; i++)
        {
            // The loop variable is copied so that each lambda keeps its own level. Capturing i
            // itself would give every button its final value, 4.
            int level = i;
            // Level1 to Level3 are active. Level4 is built inactive, so its button and lock never
            // show.
            var levelObject = Obj("Level" + (i + 1), manager.levelParent, i < 3);
            // Button names carry the zero-based index while object names count from one:
            // "selectLevel 2" sits under Level3 and passes 2.
            Btn("selectLevel " + i, levelObject, () => manager.selectLevel(level));
            // Every level's lock text starts hidden.
            Txt("Lock" + (i + 1), levelObject, "Locked", false);
            // Only i == 2, which is Level3, is marked as a horse level.
            levelObject.AddComponent<LevelAnimal>().animalInCurrentLevel = i == 2 ? LevelAnimal.AnimalInCurrentLevel.Horse : LevelAnimal.AnimalInCurrentLevel.Other_Animal;
        }
        Btn("backToMainMenu", canvas, manager.backToMainMenu);
    }

    // Twenty items for the three mode slices. The first four are the weapons of GamePlay, named
    // so that the key Items_ and CurrentCash save is the one WeaponManager reads ("3_weapon"):
    // two are open, two bought with coins; video items are among the outfits.
    static void WeaponSelection()
    {
        Sounds();
        var canvas = Obj("Canvas");
        var cash = Obj("CurrentCash").AddComponent<CurrentCash>();
        // The starting cash of 1000 equals the price of the fourth weapon below.
        cash.Current_Cash = 1000;
        // This is the same suffix every Items_ below gets, so both sides build the same key, such
        // as "3_weapon" for the sniper.
        cash.itemPrefString = "_weapon";
        cash.Cash_Text = Txt("Cash", canvas, "");
        cash.Coins_dnor_Text = Txt("CoinsDonor", canvas, "", false).gameObject.AddComponent<AnimateText>();
        cash.UnlockDialogue = Obj("UnlockDialogue", canvas, false);
        // Unlocked_ is the one child of the unlock dialog that starts active. NotEnoughCash_ and
        // Success_ are built hidden.
        cash.Unlocked_ = Obj("Unlocked_", cash.UnlockDialogue);
        cash.Coin_Text_Dialogue = Txt("UnlockPrice", cash.Unlocked_, "");
        Btn("Unlock_Button", cash.Unlocked_, cash.Unlock_Button);
        cash.NotEnoughCash_ = Obj("NotEnoughCash_", cash.UnlockDialogue, false);
        Txt("NotEnoughText", cash.NotEnoughCash_, "Not enough coins");
        cash.Success_ = Obj("Success_", cash.UnlockDialogue, false);
        Txt("SuccessText", cash.Success_, "Unlocked!");
        cash.WatchVideoDialogue = Obj("WatchVideoDialogue", canvas, false);
        Txt("WatchVideoText", cash.WatchVideoDialogue, "Watch a video to get it");
        Btn("WatchRewardedVideo_Ad", cash.WatchVideoDialogue, cash.WatchRewardedVideo_Ad);
        cash.NoVideoDialogue = Obj("NoVideoDialogue", canvas, false);
        Txt("NoVideoText", cash.NoVideoDialogue, "No video available");
        // Each of the five panels gets its own button named Cancel. Host.Click takes the first
        // usable one, so only the Cancel of a shown panel can be pressed.
        foreach (var dialog in new[] { cash.Unlocked_, cash.NotEnoughCash_, cash.Success_, cash.WatchVideoDialogue, cash.NoVideoDialogue })
        {
            Btn("Cancel", dialog, cash.Cancel);
        }
        // The dialog is moved 1000 units left instead of being deactivated. Host.Shown treats
        // anything 1000 or more from the centre as put aside, so the dialog and its contents are
        // left out of the print while they stay active.
        cash.iapDialog = Obj("PurchaseDialog", canvas).AddComponent<RectTransform>();
        cash.iapDialog.anchoredPosition = new Vector2(-1000, 0);
        Txt("PurchaseText", cash.iapDialog.gameObject, "Coin packs");
        Btn("hidePurchaseDialog", cash.iapDialog.gameObject, cash.hidePurchaseDialog);
        Btn("purchaseGemsWindow", canvas, cash.purchaseGemsWindow);

        var shop = Obj("WeaponSelection").AddComponent<WeaponSelectionScript>();
        shop.Loading_image = Loading(canvas);
        shop.UnlockDialogue = cash.UnlockDialogue;
        shop.WatchVideo_Dialogue = cash.WatchVideoDialogue;
        shop.NoVideo_Dialogue = cash.NoVideoDialogue;
        var itemsParent = Obj("Items", canvas);
        var buttonsParent = Obj("ButtonGroups", canvas);
        string[] titles = { "Sword", "Gun", "Bow and arrow", "Sniper" };
        // These are the object names for the weapons, in the order of titles: Sword is "1", Gun
        // "2", Bow and arrow "4" and Sniper "3".
        string[] keys = { "1", "2", "4", "3" };
        // Both arrays have twenty slots and are filled index by index, so All_Items[i] and
        // Item_Buttons[i] describe the same item.
        shop.All_Items = new GameObject[20];
        shop.Item_Buttons = new Items_[20];
        for (int i = 0; i < 20; i++)
        {
            // Only the first item's text starts active, so one title shows at a time. Items past
            // the fourth are named "Outfit 1" to "Outfit 16".
            var shown = Txt("Item" + (i + 1), itemsParent, i < 4 ? titles[i] : "Outfit " + (i - 3), i == 0).gameObject;
            // Each item sits under its own ButtonsN group, and only Buttons1 starts active.
            var item = Obj(i < 4 ? keys[i] : "outfit" + (i - 3), Obj("Buttons" + (i + 1), buttonsParent, i == 0)).AddComponent<Items_>();
            // The sword and gun are simple and the bow and sniper cost coins. From i = 4 on, the
            // outfits cycle through the enum values 1, 2 and 0 by i modulo 3.
            item.Items_Value = i < 2 ? Items_.Item_to_Pick.simple : i < 4 ? Items_.Item_to_Pick.coins : (Items_.Item_to_Pick)(i % 3);
            item.prefString = "_weapon";
            // Only the sniper (i == 3) costs 1000; every other item costs 2000.
            item.cost_ = i == 3 ? 1000 : 2000;
            item.Current_Cash_Instance = cash;
            // Only coin items get a price text.
            if (item.Items_Value == Items_.Item_to_Pick.coins) item.coinsText = Txt("Price", item.gameObject, "");
            item.LockingChild_Images = new[] { Txt("Lock", item.gameObject, "Locked").gameObject };
            // All twenty buttons share the name Button_Click. Click takes the first usable one,
            // which is the one under the active group.
            Btn("Button_Click", item.gameObject, item.Button_Click);
            shop.All_Items[i] = shown;
            shop.Item_Buttons[i] = item;
        }
        // This separate Items_ sells nothing; it grants 500 coins through a video.
        var freeCoins = Obj("FreeCoins", canvas).AddComponent<Items_>();
        freeCoins.Is_Get_Free_Coins_By_video = true;
        freeCoins.Free_Coins_Amount = 500;
        freeCoins.Current_Cash_Instance = cash;
        Btn("GetFree_Coins_Video_", freeCoins.gameObject, freeCoins.GetFree_Coins_Video_);

        // The shop keeps the next and previous buttons themselves, not only their listeners.
        shop.Forward_Btn = Btn("SelectNext", canvas, shop.SelectNext);
        shop.Reverse_Btn = Btn("SelectPrev", canvas, shop.SelectPrev);
        Btn("PlayBtn", canvas, shop.PlayBtn);
        Btn("Goes_Free_Mode", canvas, shop.Goes_Free_Mode);
        Btn("Goes_Career_Mode", canvas, shop.Goes_Career_Mode);
        Btn("Goes_Butten", canvas, shop.Goes_Butten);
        Btn("Back_Btn", canvas, shop.Back_Btn);
    }

    static void GamePlay()
    {
        // The static field outlives scene loads, so a ride from an earlier level must not carry
        // into this one.
        Host.ridden = null;
        // The managers come first: their Awake sets the instances that the others use.
        var sounds = Sounds();
        var objective = Obj("ObjectiveManager").AddComponent<ObjectiveManager>();
        var help = Obj("HelpManager").AddComponent<HelpManager>();
        var game = Obj("GameController").AddComponent<GameController>();
        var destinations = Obj("DestinationPointManager").AddComponent<DestinationPointManager>();
        var quests = Obj("QuestManager").AddComponent<QuestManager>();
        var attackHelp = Obj("GamePlayAttackHelpManager").AddComponent<GamePlayAttackHelpManager>();
        var weapons = Obj("WeaponManager").AddComponent<WeaponManager>();
        var input = Obj("AnimalInputHandler").AddComponent<AnimalInputHandler>();
        var events = Obj("CommonEventManager").AddComponent<CommonEventManager>();
        var buttons = Obj("GamePlayButtonHandler").AddComponent<GamePlayButtonHandler>();
        var canvas = Obj("Canvas");
        Txt("Timer", canvas, "").gameObject.AddComponent<Timer>();

        objective.objectiveScreen = Obj("ObjectiveScreen", canvas, false);
        objective.typerText = Txt("ObjectiveText", objective.objectiveScreen, "").gameObject.AddComponent<Typer>();
        // The skip button is active from the start and the OK button is not.
        objective.objectiveScreenSkipButton = Btn("showObjectiveScreenOKButton", objective.objectiveScreen, objective.showObjectiveScreenOKButton).gameObject;
        objective.objectiveScreenOkButton = Btn("ObjectiveOkButtonPressed", objective.objectiveScreen, objective.ObjectiveOkButtonPressed, false).gameObject;
        var helpPanel = Obj("HelpPanel", canvas);
        Txt("HelpPanelText", helpPanel, "");
        // The only state, isOpen, also serves as a bool that Host.Print lists when it is set.
        var helpPanelController = new RuntimeAnimatorController { name = "HelpPanel" };
        helpPanelController.AddState("isOpen");
        objective.gamePlayHelpAnimator = helpPanel.AddComponent<Animator>();
        objective.gamePlayHelpAnimator.runtimeAnimatorController = helpPanelController;
        objective.helpToggle = Tgl("toggleGamePlayHelp", canvas, objective.toggleGamePlayHelp);

        help.helpScreen = Obj("HelpScreen", canvas, false);
        help.helpText = Txt("HelpScreenText", help.helpScreen, "");
        help.helpTextOkButton = Btn("helpTextOkButton", help.helpScreen, null, false);

        // There is one quest row per prey type, Deer and Wolf, each a RectTransform under the
        // background.
        quests.questBackground = Obj("QuestBackground", canvas).AddComponent<RectTransform>();
        // Each row's texts are named from the enum, for example "DeerKilled" and "DeerTotal".
        quests.animalQuestObjects = new[] { AnimalTypeEnum.Deer, AnimalTypeEnum.Wolf }.Select(type =>
        {
            var quest = Obj(type + "Quest", quests.questBackground.gameObject);
            quest.AddComponent<RectTransform>();
            Txt(type + "Killed", quest, "");
            Txt(type + "Total", quest, "");
            return new AnimalQuestObjects { animalType = type, questObject = quest };
        }).ToArray();

        // The player, with the animator state that PlayerDamagedBehaviour serves and the death.
        var player = Obj("Player");
        // The health manager lives on this object, so this collider is the one Host's enter and
        // exit commands give to zone triggers while on foot.
        player.tag = "Player";
        player.AddComponent<Collider>();
        var playerController = new RuntimeAnimatorController { name = "Player" };
        // The Damaged state carries PlayerDamagedBehaviour; Death has no behaviour.
        playerController.AddState("Damaged", new PlayerDamagedBehaviour());
        playerController.AddState("Death");
        player.AddComponent<Animator>().runtimeAnimatorController = playerController;
        var health = player.AddComponent<PlayerHealthManager>();
        health.healthBar = Obj("HealthBar", canvas);
        Obj("HealthFill", health.healthBar);
        // The player's death event fails the level through GameController.
        health.onPlayerDeathEvent.AddListener(game.GameFailed);
        var rider = player.AddComponent<RiderCombat>();
        // Index 0 is the horse and index 1 the dragon, and both start inactive.
        var riding = new[] { Mount("Horse", AnimalTypeEnum.Horse), Mount("Dragon", AnimalTypeEnum.Dragon) };

        // Controls: the animal's appear on mounting, the weapons' are always there.
        var animalControls = Obj("AnimalControls", canvas, false);
        // The jump help has priority 2 and a second line of help, while the speed help has
        // priority 1 and the extra OK button trigger. Both controls sit under the hidden
        // AnimalControls, so their ShowHelpOnEnable waits until mounting shows them.
        input.jumpButton = Teach(Btn("jumpButton", animalControls), 2, TriggerTypes.click, "Tap to jump", "Jump over fences to take short cuts");
        input.speedButton = Teach(Btn("speedButton", animalControls), 1, TriggerTypes.ExtraOkButton, "Tap to change your speed");
        input.attack1Button = Btn("attack1Button", animalControls);
        input.actionButton = Btn("actionButton", animalControls);
        // Listeners run in the order they were added: the input changes first, then the
        // interaction delay of 1.
        Btn("changeAnimalInput", animalControls, input.changeAnimalInput).onClick.AddListener(() => events.buttonInteractionDelay(1));
        input.walkSpeedSprite = Art("walk");
        input.trotSpeedSprite = Art("trot");
        input.runSpeedSprite = Art("run");

        // The button is built inactive so that Teach can attach its help first. The lines below
        // then activate it, and that starts its help.
        var changeWeapon = Teach(Btn("changeWeapon", canvas, weapons.changeWeapon, false), 3, TriggerTypes.click, "Tap to change your weapon");
        changeWeapon.onClick.AddListener(attackHelp.showNextHelp);
        changeWeapon.gameObject.SetActive(true);
        // The toggle gets three listeners, in this order: WeaponManager's aiming, RiderCombat's
        // aiming, then the next attack help.
        var aim = Tgl("toggleAiming", canvas, weapons.toggleAiming, false);
        aim.onValueChanged.AddListener(rider.toggleAiming);
        aim.onValueChanged.AddListener(on => attackHelp.showNextHelp());
        var shoot = Btn("shootButton", canvas);
        weapons.sniperZoomImage = Obj("SniperScope", canvas, false);
        weapons.sniperZoomToggle = Tgl("toggleSniperZoom", canvas, weapons.toggleSniperZoom, false);
        // The scope's zoom-out: the zoom goes off, then the weapon is put away.
        Btn("resetCurrentWeapon", weapons.sniperZoomImage, () => weapons.sniperZoomToggle.isOn = false).onClick.AddListener(weapons.resetCurrentWeapon);
        // These WeaponManager fields are private, so they are filled through reflection. The shoot
        // button is passed as its Image.
        Set(weapons, "changeWeaponButton", changeWeapon);
        Set(weapons, "aimSetButton", aim);
        Set(weapons, "shootButton", shoot.GetComponent<Image>());
        weapons.riderCombat = rider;
        var crosshair = Txt("Crosshair", canvas, "+", false).gameObject;
        // The crosshair is in both lists: it is enabled when a weapon is chosen and disabled when
        // none is.
        weapons.objectsToEnableOnSelectingAnyWeapon = new[] { crosshair };
        weapons.objectsToDisableWhenNoWeaponSelected = new[] { crosshair };
        weapons.objectsToEnableWhenAiming = new[] { Txt("AimMark", canvas, "(o)", false).gameObject };
        var weaponBar = Obj("WeaponBar", canvas);
        weapons.sword = Weapon(weaponBar, "Sword", WeaponType.Sword);
        // The gun and the bow bring up the aim toggle, the sniper brings up the zoom toggle, and
        // the sword shows only its drawn text.
        weapons.gun = Weapon(weaponBar, "Gun", WeaponType.Gun, aim.gameObject);
        weapons.bowArrow = Weapon(weaponBar, "Bow", WeaponType.BowArrow, aim.gameObject);
        weapons.sniper = Weapon(weaponBar, "Sniper", WeaponType.Sniper, weapons.sniperZoomToggle.gameObject);

        attackHelp.riderCombat = rider;
        attackHelp.gamePlayAttackHelpText = Txt("AttackHelpText", canvas, "", false);
        attackHelp.chaseHelp.helpString = "Chase the animal to hunt it";
        attackHelp.playerRidingHelp.helpString = "Get on your animal to ride";
        attackHelp.selectWeaponHelp = new GamePlayAttackHelpObject { helpString = "Tap to choose a weapon", buttonToHighlight = changeWeapon.gameObject };
        attackHelp.pressAimHelp = new GamePlayAttackHelpObject { helpString = "Tap to aim", buttonToHighlight = aim.gameObject };
        attackHelp.fireHelp = new GamePlayAttackHelpObject { helpString = "Tap to fire", buttonToHighlight = shoot.gameObject };
        attackHelp.swordAttackHelp = new GamePlayAttackHelpObject { helpString = "Tap to swing your sword", buttonToHighlight = shoot.gameObject };

        // The rider asset reports mounting and dismounting through CommonEventManager.
        var onMounted = (CustomEvent)Field(events, "onMounted").GetValue(events);
        var onDisMounted = (CustomEvent)Field(events, "onDisMounted").GetValue(events);
        // The animal controls appear on mounting and disappear on dismounting.
        onMounted.objectsToEnable = new[] { animalControls };
        onDisMounted.objectsToDisable = new[] { animalControls };
        // These listeners read Host.ridden, which Host.Mount sets before invoking the mounted
        // event.
        onMounted.OnCompletionEvent.AddListener(() =>
        {
            // Health is attached to the ridden Mountable. The same animal then gets the input
            // listeners and becomes the destination manager's player animal, and the player marker
            // is hidden.
            health.toggleAttachingHealthWithAnimal(Host.ridden.GetComponent<Mountable>(), true);
            input.switchInputListeners(Host.ridden);
            destinations.getPlayerAnimal(Host.ridden.gameObject);
            destinations.hidePlayerMarker();
        });
        onDisMounted.OnCompletionEvent.AddListener(() =>
        {
            // This runs before Host clears ridden, so it still finds the Mountable to detach
            // health from. The player marker then shows again.
            health.toggleAttachingHealthWithAnimal(Host.ridden.GetComponent<Mountable>(), false);
            destinations.showPlayerMarker();
        });

        // The inner map is 200 by 100 and holds the marker group and the arrow.
        var map = Obj("InnerMap", canvas).AddComponent<InnerMap>();
        map.InnerMapRect.sizeDelta = new Vector2(200, 100);
        Obj("MarkerGroup", map.gameObject).AddComponent<MarkerGroup>();
        var arrow = Obj("Arrow", map.gameObject);
        // The arrow is marked by its tag and carries a named sprite.
        arrow.tag = "Arrow";
        arrow.AddComponent<Image>().sprite = Art("arrow");
        arrow.AddComponent<MapArrow>();
        destinations.playerAnimalDestinationSprite = Art("playerMarker");
        // Completing all the destination tasks completes the level.
        destinations.tasksCompletionEvent.AddListener(game.GameCompleted);

        buttons.pauseScreen = Obj("PauseScreen", canvas, false);
        Txt("PauseText", buttons.pauseScreen, "Paused");
        Btn("resumeButtonPressed", buttons.pauseScreen, buttons.resumeButtonPressed);
        Btn("restartButtonPressed", buttons.pauseScreen, buttons.restartButtonPressed);
        Btn("backToMainMenu", buttons.pauseScreen, buttons.backToMainMenu);
        Btn("pauseButtonPressed", canvas, buttons.pauseButtonPressed);

        game.player = player;
        // Only the horse is in the horse list, while the animal list holds both.
        game.horsesArray = new[] { riding[0] };
        game.AnimalArray = riding;
        game.GameCompletedScreen = Txt("GameCompletedScreen", canvas, "Level Complete", false).gameObject;
        game.GameFailedScreen = Txt("GameFailedScreen", canvas, "Level Failed", false).gameObject;
        game.TimesUpScreen = Txt("TimesUpScreen", canvas, "Time's Up", false).gameObject;
        // One sound listener is shared by every action and destination event of the three levels
        // below.
        UnityAction eventSound = () => sounds.playSound(BasicSoundType.EventSound);
        // Level 1 is a horse level: 3 minutes, 2 destinations, 2 deer. Level 2 is a dragon level:
        // 2 minutes, 2 destinations shown all at once, 1 wolf and the fly action. Level 3 is a
        // horse level: 1 minute, 1 destination, no prey and the jump action.
        game.levelInfo = new[]
        {
            Level(1, AnimalTypeEnum.Horse, 3, "Ride to the lake and hunt two deer.", false, 2, new[] { new AnimalsToKill { animalType = AnimalTypeEnum.Deer, countOfAnimalsToKill = 2 } }, new ActionsType[0], eventSound, attackHelp),
            Level(2, AnimalTypeEnum.Dragon, 2, "Fly over both towers, hunt a wolf and fly high.", true, 2, new[] { new AnimalsToKill { animalType = AnimalTypeEnum.Wolf, countOfAnimalsToKill = 1 } }, new[] { ActionsType.Fly }, eventSound, attackHelp),
            Level(3, AnimalTypeEnum.Horse, 1, "Reach the camp and jump the fence.", false, 1, new AnimalsToKill[0], new[] { ActionsType.Jump }, eventSound, attackHelp),
        };
    }

    /// <summary>
    /// This builds a mountable animal, created inactive, with 300 life and a map marker of size 15.
    /// </summary>
    static GameObject Mount(string name, AnimalTypeEnum type)
    {
        var g = Obj(name, null, false);
        g.tag = "Animal";
        g.AddComponent<Collider>();
        g.AddComponent<Mountable>();
        // Its input starts off; Host.Mount turns it on and Host.Dismount turns it off again.
        g.AddComponent<MalbersInput>().enabled = false;
        var animal = g.AddComponent<Animal>();
        animal.animalType = type;
        animal.life = 300;
        // The health bar is a child of a bar object, for example HorseLife under HorseLifeBar,
        // both under the animal.
        animal.healthBar = Obj(name + "Life", Obj(name + "LifeBar", g));
        var marker = g.AddComponent<MapMarker>();
        marker.markerSprite = Art(name + "Marker");
        marker.markerSize = 15;
        return g;
    }

    // Puts the control's help in the start help (added while the control is inactive, so that
    // its help is set before it is queued).
    static Button Teach(Button control, int priority, TriggerTypes trigger, string text, string moreHelp = "")
    {
        var help = control.gameObject.AddComponent<ShowHelpOnEnable>();
        help.helpObject = new HelpObject { controlToBeShown = control.gameObject, priority = priority, triggerTypes = trigger, helpDescription = text, moreHelp = moreHelp, showHelpDelayTime = 0.5f };
        return control;
    }

    /// <summary>
    /// The weapon's icon is a visible text in the bar. The extra controls are the objects to show
    /// when the weapon is selected.
    /// </summary>
    static SingleWeaponManager Weapon(GameObject bar, string name, WeaponType type, params GameObject[] controls)
    {
        // The drawn text starts hidden and is appended to the weapon's controls, so selecting the
        // weapon shows it with them.
        var inHand = Txt(name + "InHand", bar, name + " drawn", false).gameObject;
        return new SingleWeaponManager
        {
            weaponObject = Txt(name + "Icon", bar, name).gameObject,
            weaponType = type,
            weaponShootIcon = Art(name + "Shoot"),
            objectsToEnableWhenSelected = controls.Append(inHand).ToArray(),
            objectsToDisableWhenSelected = new GameObject[0],
        };
    }

    /// <summary>
    /// This builds one level under a LevelN object: start points, hidden props, destinations, prey
    /// and the two trigger zones.
    /// </summary>
    static LevelInfo Level(int n, AnimalTypeEnum animal, float minutes, string objective, bool allAtOnce, int destinationCount,
        AnimalsToKill[] kills, ActionsType[] actions, UnityAction eventSound, GamePlayAttackHelpManager attackHelp)
    {
        var level = Obj("Level" + n);
        var info = new LevelInfo
        {
            levelDetail = "Level " + n,
            levelObject = level,
            playerTransform = Obj("PlayerStart" + n, level).transform,
            animalTransform = Obj("AnimalStart" + n, level).transform,
            timeInMinutes = minutes,
            objectsToEnable = new[] { Obj("Props" + n, level, false) },
            showDestinationsAllAtOnce = allAtOnce,
            playerAnimal = animal,
            animalsToKill = kills,
            levelBasedSkyBox = new Material { name = "Sky" + n },
            gamePlayHelpText = "Level " + n + ": " + objective,
            objectiveTextLines = objective,
            actionsToPerform = actions.Select(a => new ActionsToPerfom { actionType = a, actionPerformedEvent = new UnityEvent() }).ToArray(),
            destinationPointsWithProps = new DestinationPointWithProps[destinationCount],
        };
        // Start points are 10 units apart per level, with the animal 2 units further on: level 2
        // puts the player at x 20 and the animal at x 22.
        info.playerTransform.position = new Vector3(10 * n, 0, 0);
        info.animalTransform.position = new Vector3(10 * n + 2, 0, 0);
        // Each action has its own event, so the sound is added to each one.
        foreach (var action in info.actionsToPerform) action.actionPerformedEvent.AddListener(eventSound);
        for (int i = 0; i < destinationCount; i++)
        {
            // Destinations start inactive and are named by level and index, for example
            // Destination1_2.
            var point = Obj("Destination" + n + "_" + (i + 1), level, false);
            point.AddComponent<Collider>();
            point.AddComponent<DestinationPoint>();
            // Each destination's help counts its point from one.
            info.destinationPointsWithProps[i] = new DestinationPointWithProps { destinationPoint = point, helpText = "Ride to point " + (i + 1), onDestinationCoveredEvent = new UnityEvent() };
            info.destinationPointsWithProps[i].onDestinationCoveredEvent.AddListener(eventSound);
        }
        // There is one prey group per level, marked by its tag. A level with no kills, such as
        // level 3, leaves it empty.
        var prey = Obj("AnimalsToKill" + n, level);
        prey.tag = "AnimalsToKill";
        foreach (var kill in kills)
        {
            for (int i = 0; i < kill.countOfAnimalsToKill; i++)
            {
                // Prey are named by type and count, for example Deer1 and Deer2 in level 1.
                var a = Obj(kill.animalType.ToString() + (i + 1), prey);
                a.AddComponent<Animal>().animalType = kill.animalType;
                a.AddComponent<AnimalAIControl>();
            }
        }
        // Entering the hunt zone turns the attack help trigger on and then shows the attack help;
        // leaving turns the trigger off. Host's "enter HuntZone1" fires it.
        var hunt = Obj("HuntZone" + n, level).AddComponent<TriggerHandler>();
        hunt.TriggerEnterEvent.AddListener(() => attackHelp.setHelpTrigger(true));
        hunt.TriggerEnterEvent.AddListener(attackHelp.showAttackHelp);
        hunt.TriggerExitEvent.AddListener(() => attackHelp.setHelpTrigger(false));
        // Entering the chase zone only shows the chase help, and the zone has no exit listener.
        Obj("ChaseZone" + n, level).AddComponent<TriggerHandler>().TriggerEnterEvent.AddListener(attackHelp.showChaseHelp);
        return info;
    }

    static void GameComplete()
    {
        Sounds();
        var canvas = Obj("Canvas");
        var handler = Obj("GameCompleteButtonHandler").AddComponent<GameCompleteButtonHandler>();
        handler.loadingImage = Loading(canvas);
        // Only the complete screen gets the coin count and the next-level button.
        handler.gameCompleteScreen = EndScreen(canvas, handler, "GameCompleteScreen", "Level Complete");
        var coins = Txt("Coins", handler.gameCompleteScreen, "0");
        coins.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "coinTick" };
        // The counter's maximum is 1500, and its object carries a tick clip.
        coins.gameObject.AddComponent<CoinCounter>().maxValue = 1500;
        Btn("nextLevel", handler.gameCompleteScreen, handler.nextLevel);
        handler.gameFailedScreen = EndScreen(canvas, handler, "GameFailedScreen", "Level Failed");
        handler.timesUpScreen = EndScreen(canvas, handler, "TimesUpScreen", "Time's Up");
        handler.RateDialog = Obj("RateDialog", canvas, false);
        Txt("RateText", handler.RateDialog, "Enjoying the game? Rate us!");
        Btn("RateDialogYesButton_YesButton_OnClickListener", handler.RateDialog, handler.RateDialogYesButton_YesButton_OnClickListener);
        Btn("RateDialogNoButton_NoButton_OnClickListener", handler.RateDialog, handler.RateDialogNoButton_NoButton_OnClickListener);
    }

    /// <summary>
    /// Every end screen holds the same three button names. Only the active screen's buttons are
    /// usable, so Click reaches those.
    /// </summary>
    static GameObject EndScreen(GameObject canvas, GameCompleteButtonHandler handler, string name, string title)
    {
        var screen = Obj(name, canvas, false);
        Txt(name + "Title", screen, title);
        Btn("restartButtonPressed", screen, handler.restartButtonPressed);
        Btn("moveToSelectionScreen", screen, handler.moveToSelectionScreen);
        Btn("backToMainMenu", screen, handler.backToMainMenu);
        return screen;
    }
}
