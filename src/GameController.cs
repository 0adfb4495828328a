/*
 * Runs a single level. On start it reads the selected level index from PlayerPrefs, activates only
 * that level's object, places the player and the chosen animal, starts the timer and shows the
 * objectives. Gameplay reports kills through animalDied and actions through actionPerformed. Both
 * count only while the player is on an enabled animal of the level's required type, and both then
 * call checkForAllTaskCompletion, which also asks DestinationPointManager about destinations. On
 * completion, failure or time-up the timer pauses and a screen is shown; after screensDelay the
 * end reason is stored in PlayerPrefs and the game-complete scene loads. Progress lives on the
 * level's LevelInfo objects, which these methods change in place.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MalbersAnimations;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

using Random = UnityEngine.Random;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other scripts can reach this component; each Awake overwrites the
    /// previous value.
    /// </summary>
    public static GameController Instance;

    public LevelInfo[] levelInfo;

    public GameObject[] AnimalArray;

    public GameObject[] horsesArray;

    public GameObject player;

    [HideInInspector] public LevelInfo selectedLevelInfo;
    [HideInInspector] public int selectedLevel;

    private GameObject selectedAnimal;


    public GameObject GameCompletedScreen, GameFailedScreen, TimesUpScreen;

    [TagSelector]
    public string animalsToKillTag = "AnimalsToKill";

    [HideInInspector]
    public bool AreAllTasksCompleted = true;


    [Header("Screens Delay")]
    public float screensDelay = 1;

    [Space]
    public int gameCompleteCoins = 1500;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        initLevel();
        // Runs once after setup so AreAllTasksCompleted starts out reflecting the level's kill and
        // action goals. The returned value is ignored here.
        checkForAllTaskCompletion();

    }

    private void initLevel()
    {
        selectedLevel = PlayerPrefs.GetInt(PrefsConstants.SELECTED_LEVEL, 0);
        // SELECTED_LEVEL must be a valid index into levelInfo; the default 0 picks the first
        // level.
        selectedLevelInfo = levelInfo[selectedLevel];


        // Leaves exactly one level object active, the selected one.
        for (int i = 0; i < levelInfo.Length; i++)
        {
            if (selectedLevel == i)
                levelInfo[i].levelObject.SetActive(true);
            else
                levelInfo[i].levelObject.SetActive(false);
        }



        Timer.Instance.startTimer(selectedLevelInfo.timeInMinutes);

        foreach (GameObject obj in selectedLevelInfo.objectsToEnable)
        {
            obj.SetActive(true);
        }

        ObjectiveManager.Instance.setGamePlayHelpText(selectedLevelInfo.gamePlayHelpText);

        foreach (DestinationPointWithProps destination in selectedLevelInfo.destinationPointsWithProps)
        {
            // With showDestinationsAllAtOnce every destination starts visible; otherwise all start
            // hidden.
            if (selectedLevelInfo.showDestinationsAllAtOnce)
            {
                destination.destinationPoint.SetActive(true);
            }
            else
            {
                destination.destinationPoint.SetActive(false);
            }
        }

        // Even when destinations start hidden, the first one can be shown at once. If its help
        // text is non-empty, it replaces the level's general help text.
        if (selectedLevelInfo.showDestinationInStart)
            if (selectedLevelInfo.destinationPointsWithProps.Length > 0)
            {
                selectedLevelInfo.destinationPointsWithProps[0].destinationPoint.SetActive(true);
                string helptextString = selectedLevelInfo.destinationPointsWithProps[0].helpText;
                if (helptextString.Length != 0)
                {
                    ObjectiveManager.Instance.setGamePlayHelpText(helptextString);
                }
            }
        Transform playerTransform = levelInfo[selectedLevel].playerTransform;
        player.transform.position = playerTransform.position;
        player.transform.eulerAngles = playerTransform.eulerAngles;
        
        int playerAnimal = (int)levelInfo[selectedLevel].playerAnimal;
        Transform animalTransform = levelInfo[selectedLevel].animalTransform;
            // Horse levels index horsesArray with the horse saved under SELECTED_HORSE, which
            // defaults to 0. Other animal types use their enum value as the index into
            // AnimalArray, so that array's order must follow AnimalTypeEnum.
            if (playerAnimal == (int)AnimalTypeEnum.Horse)
                
                {//horse will be selected from coin powered character selection;
                    int horseID=PlayerPrefs.GetInt(PrefsConstants.SELECTED_HORSE);
                    selectedAnimal = horsesArray[horseID];
                 } else {
                selectedAnimal = AnimalArray[playerAnimal];
            }


        selectedAnimal.transform.position = animalTransform.transform.position;
        selectedAnimal.transform.eulerAngles = animalTransform.transform.eulerAngles;

        selectedAnimal.SetActive(true);
        // Detaches the animal from its parent so it stands on its own in the scene.
        selectedAnimal.transform.SetParent(null);


        GameObject AnimalsToKillparentObj = UtilityFunctions.FindChildWithTag(selectedLevelInfo.levelObject, animalsToKillTag);
        if (AnimalsToKillparentObj != null)
        {
            int childCount = AnimalsToKillparentObj.transform.childCount;
            // Always takes child 0, because detaching it shifts the next child into slot 0.
            // Looping childCount times, a count read before the loop, therefore detaches every
            // child.
            for (int i = 0; i < childCount; i++)
            {
                AnimalsToKillparentObj.transform.GetChild(0).parent = null;

            }
        }

        //Setting all animals have to be killed .... 

        for (int i = 0; i < levelInfo[selectedLevel].animalsToKill.Length; i++)
        {
            // totalAnimals keeps the starting target, because countOfAnimalsToKill is decremented
            // as kills happen.
            levelInfo[selectedLevel].animalsToKill[i].totalAnimals = levelInfo[selectedLevel].animalsToKill[i].countOfAnimalsToKill;
        }

        ObjectiveManager.Instance.showObjectiveScreen(selectedLevelInfo.objectiveTextLines);
        
        //Setting Quest in CAnvas
       

        QuestManager.Instance.setQuestInCanvas(true);
        // An unassigned Material converts to false, so in that case the scene's own skybox is
        // kept.
        if (selectedLevelInfo.levelBasedSkyBox)
        {
            RenderSettings.skybox = selectedLevelInfo.levelBasedSkyBox;
        }
    }


    /// <summary>
    /// Kills made while the player is not riding the required animal are ignored. Only the first
    /// entry matching the animal type is decremented.
    /// </summary>
    public void animalDied(AnimalTypeEnum diedAnimal)
    {

        Debug.Log("Animal died " + diedAnimal);
        if (!isRidingOnRequiredAnimal())
        {
            return;
        }
        for (int i = 0; i < levelInfo[selectedLevel].animalsToKill.Length; i++)
        {
            if (levelInfo[selectedLevel].animalsToKill[i].animalType == diedAnimal)
            {

                levelInfo[selectedLevel].animalsToKill[i].countOfAnimalsToKill--;
            
                 //Updating Quest in Canvas


                 QuestManager.Instance.setQuestInCanvas(false);
                 // Only the kill that brings the count to exactly zero can schedule GameCompleted.
                 // Later kills push the count negative and never equal zero again, so this path
                 // does not schedule it twice.
                 if(levelInfo[selectedLevel].animalsToKill[i].countOfAnimalsToKill == 0)
                 {

                      bool isTaskCompleted = checkForAllTaskCompletion();

                      if (isTaskCompleted)
                      {                     
                            // Invoke calls the method by name, so GameCompleted must keep this
                            // exact name.
                            Invoke("GameCompleted", 2f);
                      }
                 }

                break;
            }
        }


    }

    public void actionPerformed(ActionsType actionType)
    {

        if (!isRidingOnRequiredAnimal())
        {
            return;
        }
        for (int i = 0; i < levelInfo[selectedLevel].actionsToPerform.Length; i++)
        {
            if (levelInfo[selectedLevel].actionsToPerform[i].actionType == actionType)
            {
                // selectedLevelInfo is the same object as levelInfo[selectedLevel]. The action's
                // event fires on every report, repeats included.
                selectedLevelInfo.actionsToPerform[i].actionPerformedEvent.Invoke();
                bool performedBefore = levelInfo[selectedLevel].actionsToPerform[i].isActionPerformedYet;
                levelInfo[selectedLevel].actionsToPerform[i].isActionPerformedYet = true;
                bool isTaskCompleted = checkForAllTaskCompletion();
                // performedBefore stops a repeated action from scheduling completion again once
                // all tasks are done.
                if (isTaskCompleted && !performedBefore)
                {
                    Invoke("GameCompleted", 2f);
                }
                break;
            }
        }



    }


    /// <summary>
    /// Scans every MalbersInput in the scene. It returns true if any enabled one sits on an Animal
    /// whose type equals the level's playerAnimal, and false when none match.
    /// </summary>
    private bool isRidingOnRequiredAnimal()
    {
        //When player killed the animal ,, check if player is riding on the required animal 

        MalbersInput[] animalInputs = GameObject.FindObjectsOfType<MalbersInput>();
        for (int j = 0; j < animalInputs.Length; j++)
        {
            if (animalInputs[j].enabled)
            {
                MalbersAnimations.Animal currentAnimal = animalInputs[j].gameObject.GetComponent<MalbersAnimations.Animal>();

                if (currentAnimal.animalType == selectedLevelInfo.playerAnimal)
                {
                    return true;
                }
            }

        }
        return false;

    }



    /// <summary>
    /// A kill goal counts as done at zero or below, and an action goal once it is flagged
    /// performed. After those, the destination check decides the result. AreAllTasksCompleted is
    /// set false at the first unmet kill or action goal, but stays true when only destinations are
    /// still pending.
    /// </summary>
    public bool checkForAllTaskCompletion()
    {
        AreAllTasksCompleted = true;
        for (int i = 0; i < levelInfo[selectedLevel].animalsToKill.Length; i++)
        {
            if (levelInfo[selectedLevel].animalsToKill[i].countOfAnimalsToKill > 0)
            {
                AreAllTasksCompleted = false;
                return false;
            }
        }

        for (int i = 0; i < levelInfo[selectedLevel].actionsToPerform.Length; i++)
        {
            if (!levelInfo[selectedLevel].actionsToPerform[i].isActionPerformedYet)
            {
                AreAllTasksCompleted = false;
                return false;
            }
        }
        Debug.Log("check for task completion");
        return DestinationPointManager.Instance.isAllDestinationPointsCovered();

    }


    public void GameCompleted()
    {
        Debug.Log("Game Completed");
        Timer.Instance.pauseTimer();

        GameCompletedScreen.SetActive(true);
        //coins update
        float totalCoins = PlayerPrefs.GetFloat(PrefsConstants.TOTAL_COINS, 0);
        Debug.Log("previous total Coins : " + totalCoins);
        totalCoins += gameCompleteCoins;
        PlayerPrefs.SetFloat(PrefsConstants.TOTAL_COINS, totalCoins);

        //level complete and unlock new level
        int unlockedLevels = PlayerPrefs.GetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT, 1);
        int totalLevels = PlayerPrefs.GetInt(PrefsConstants.TOTAL_LEVELS, 10);
        // Unlocks a new level only when the player finished the newest unlocked level and it is
        // not the last one. With 3 levels unlocked, finishing level 2 of 10 raises the count to 4,
        // while replaying level 0 changes nothing.
        if (selectedLevel == (unlockedLevels - 1) && selectedLevel < totalLevels - 1)
        {
            unlockedLevels++;
            Debug.Log("Unlocked Levels Count " + unlockedLevels);
            PlayerPrefs.SetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT, unlockedLevels);
        }

        StartCoroutine(delayForGameEndScreens(screensDelay, GameEndedScreensEnum.GAME_COMPLETE));


    }

    public void GameFailed()
    {
        Timer.Instance.pauseTimer();

        StartCoroutine(delayForGameEndScreens(screensDelay, GameEndedScreensEnum.GAME_FAILED));

        // The screen appears at once; only the scene switch waits for the coroutine.
        GameFailedScreen.SetActive(true);
    }

    public void TimesUp()
    {
        Timer.Instance.pauseTimer();
        

        StartCoroutine(delayForGameEndScreens(screensDelay, GameEndedScreensEnum.TIMES_UP));

        TimesUpScreen.SetActive(true);
    }


    /// <summary>
    /// WaitForSeconds runs on scaled time, so a lowered timeScale stretches this delay. The stored
    /// enum value is what GameCompleteButtonHandler.ManageDialogues reads in the next scene to pick
    /// its screen.
    /// </summary>
    public IEnumerator delayForGameEndScreens(float delay, GameEndedScreensEnum gameEndedScreensEnum)
    {
        yield return new WaitForSeconds(delay);

        PlayerPrefs.SetInt(PrefsConstants.GAME_ENDED_SCREEN, (int)gameEndedScreensEnum);
        SceneManager.LoadScene(PrefsConstants.GAME_COMPLETE_SCENE_NAME);
    }

}
