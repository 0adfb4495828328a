public sealed class PrefsConstants
{
    //scene names
    public static string MAIN_MENU_SCENE_NAME = "MainMenu";                 //scene name of the MainMenu scene
    public static string GAME_PLAY_SCENE_NAME = "GamePlay";                 //scene name of the GamePlay scene
    public static string HORSE_SELECTION_SCENE_NAME = "HorseSelection";     //scene name of the HorseSelection scene
    public static string LEVEL_SELECTION_SCENE_NAME = "LevelSelection";     //scene name of the LevelSelection scene
    public static string WEAPON_SELECTION_SCENE_NAME = "WeaponSelection";   //scene name of the WeaponSelection scene
    public static string GAME_COMPLETE_SCENE_NAME = "GameComplete";         //scene name of the GameComplete scene

    //key names
    public static string SELECTED_LEVEL = "SelectedLevel";              //key name of the player selected level
    public static string UNLOCKED_LEVELS_COUNT = "UnlockedLevelsCount"; //key name of the player unlocked levels count
    public static string TOTAL_LEVELS = "TotalLevels";                  //key name of the total levels in the game
    public static string SELECTED_HORSE = "SelectedHorse";              //key name of the player selected horse in the game
    public static readonly string TOTAL_COINS = "TotalCoins";           //key name of the total coins the player has
    public static readonly string GAME_ENDED_SCREEN = "GameEndedScreen"; //key name of the screen which is shown at the end of the game, either level complete or game over screen
    public static readonly string FIRST_TIME_BONUS_CLAIM = "FirstTimeBonusClaim"; //key name of the variable  which indicate that the coins bonus is claimed or not

    //key and values which indicate that a weapon is available to choose
    public static string HAS_BOW_ARROW = "4_weapon";        //bowarrow
    public static string HAS_SWORD = "1_weapon";            //sword
    public static string HAS_GUN = "2_weapon";              //gun
    public static string HAS_SNIPER = "3_weapon";           //sniper

    public static string FIRST_SELECTABLE_WEAPON = "FirstSelectableWeapon";     //indicate that the weapon which will show first when weapon selection screen is activated

    public static string START_HELP_SHOWN_ONCE = "IsStartHelpShown";     //this is used for showing help in gameplay at the beginning of the game only once.
}
