/*
 * Tracks a level's destination points as animals reach them and ends the level once all tasks are
 * done. destinationReached hides the entered point, marks it covered and fires its event. In
 * one-at-a-time levels it also shows the next point in array order with its help text. Once
 * GameController reports all tasks complete and the right animal arrives, tasksCompletionEvent
 * fires after gameCompleteTime seconds. Other methods report coverage and hide or show the
 * player's map marker and arrow.
 */
using UnityEngine;
using UnityEngine.Events;

public class DestinationPointManager : MonoBehaviour
{
    public static DestinationPointManager Instance;
    public UnityEvent tasksCompletionEvent;
    /// <summary>
    /// This is taken from GameController on the first destinationReached and kept afterwards.
    /// </summary>
    LevelInfo selectedLevelInfo;
    public Sprite playerAnimalDestinationSprite;
    GameObject playerAnimal;
    GameObject playerArrow;
    /// <summary>
    /// Counts covered points; in one-at-a-time levels it is also the index of the next point to
    /// show.
    /// </summary>
    int currentDestinationPoint;
    public float gameCompleteTime = 2;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

    }

    /// <summary>
    /// Marks the entered point covered and advances the count. Returns false when the point stays
    /// open, because the level's tasks are done but the animal is not the level's.
    /// </summary>
    public bool destinationReached(MalbersAnimations.Animal animal, GameObject point)
    {
        if(selectedLevelInfo == null)
        {
            selectedLevelInfo = GameController.Instance.selectedLevelInfo;
        }

        int index = System.Array.FindIndex(selectedLevelInfo.destinationPointsWithProps, d => d.destinationPoint == point);
        // Once the count reaches the array length, later entries skip this block and go straight
        // to the completion check.
        if (currentDestinationPoint < selectedLevelInfo.destinationPointsWithProps.Length)
        {
            selectedLevelInfo.destinationPointsWithProps[index].destinationPoint.SetActive(false);
            selectedLevelInfo.destinationPointsWithProps[index].isDestinationCoveredOnce = true;
            selectedLevelInfo.destinationPointsWithProps[index].onDestinationCoveredEvent.Invoke();
            currentDestinationPoint++;
            if (!selectedLevelInfo.showDestinationsAllAtOnce)
            {
                // Example: with three points shown one at a time, covering the first sets the
                // count to 1 and activates element 1; covering the third sets it to 3 and shows
                // nothing more.
                if (currentDestinationPoint < selectedLevelInfo.destinationPointsWithProps.Length)
                {
                    Debug.Log("Setting next destination");
                    selectedLevelInfo.destinationPointsWithProps[currentDestinationPoint].destinationPoint.SetActive(true);
                    string helpText = selectedLevelInfo.destinationPointsWithProps[currentDestinationPoint].helpText;
                    if (helpText.Length > 0)
                    {
                        ObjectiveManager.Instance.setGamePlayHelpText(helpText);
                    }
                }
            }
        }

        if (GameController.Instance.checkForAllTaskCompletion())
        {          
            // A wrong animal type leaves the point shown, for the level's animal to complete it. A
            // null animal passes this check.
            if (animal && animal.animalType != selectedLevelInfo.playerAnimal)
            {
                Debug.Log("You didn't ride on the particular animal");
                // Only the point is shown again; its covered flag and the raised count stay as set
                // above.
                selectedLevelInfo.destinationPointsWithProps[index].destinationPoint.SetActive(true);
                return false;
            } 
            // Invoke looks GameComplete up by its name string, so the two must stay in step.
            Invoke("GameComplete", gameCompleteTime);
        }
        else
        {
            Debug.Log("Tasks are not completed yet ");
        }
        return true;
    }

    void GameComplete()
    {
        tasksCompletionEvent.Invoke();
    }

    public bool isAllDestinationPointsCovered()
    {
        // Reads the level info from GameController instead of the cached field, so it works before
        // any point is reached. An empty array counts as all covered.
        var selectedLevelInfo = GameController.Instance.selectedLevelInfo;
        foreach (var desPoints in selectedLevelInfo.destinationPointsWithProps)
        {
            if (!desPoints.isDestinationCoveredOnce)
            {
                return false;
            }
        }
        Debug.Log("returning true ");
        return true;
    }

    public void getPlayerAnimal(GameObject animal)
    {
        playerAnimal = animal;
       
       
    }
  

    public void hidePlayerMarker()
    {
        if (playerAnimal)
        {
            // This searches up the parent chain, while showPlayerMarker adds the marker to the
            // stored object itself.
            MapMarker mapMarker = playerAnimal.GetComponentInParent<MapMarker>();
            if (mapMarker)
            {
                Destroy(mapMarker);
            }
            // FindGameObjectWithTag finds only active objects, so the arrow is cached here before
            // it is hidden. showPlayerMarker reuses this reference and so needs this method to
            // have run first.
            playerArrow = GameObject.FindGameObjectWithTag("Arrow");
            playerArrow.SetActive(false);
        }

    }

    public void showPlayerMarker()
    {
        Debug.Log("Show Player Marker");
        if (playerAnimal)
        {
            Debug.Log("Player Animal name :" + playerAnimal);
            MapMarker mapMarker = playerAnimal.AddComponent<MapMarker>();
            if (mapMarker)
            {
                mapMarker.markerSprite = playerAnimalDestinationSprite;
                mapMarker.markerSize = 15;
            }

            playerArrow.SetActive(true);
        }
    }

}
