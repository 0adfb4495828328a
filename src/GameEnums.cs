//animal types in the game, used for the ridden animal and the animals to kill
public enum AnimalTypeEnum
{
    Horse,      //horse is index 0, it is chosen from the saved horse selection
    Dragon,
    Deer,
    Wolf
}

//actions the player performs while riding, which can be the tasks of a level
public enum ActionsType
{
    Jump,
    Drink,
    Fly
}

public enum WeaponType
{
    None,
    Sword,
    Gun,
    BowArrow,
    Sniper
}

//the event on a control which tells that the player has used it after its help is shown
public enum TriggerTypes
{
    click,
    BeginDrag,
    Drag,
    ExtraOkButton
}

public enum BasicSoundType
{
    ButtonSound,
    EventSound
}

//screen which is shown at the end of the game, saved under PrefsConstants.GAME_ENDED_SCREEN
public enum GameEndedScreensEnum
{
    GAME_COMPLETE = 0,
    GAME_FAILED = 1,
    TIMES_UP = 2
}
