using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the quest (animal) texts and quest game objects. Like screen size etc.
/// </summary>
[System.Serializable]
public class AnimalQuestObjects
{
    public AnimalTypeEnum animalType;                   //animal type enum
    public GameObject questObject;                      //game object of the quest
}
public class QuestManager : MonoBehaviour
{
    public static QuestManager Instance;                //singleton instance of the class object
    public RectTransform questBackground;               //quest background game object to manage the size, depending upon the number of quests(animals) 
    public AnimalQuestObjects[] animalQuestObjects;     //array of animal class which stores the quest object of check list animals.

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
    }

    //this function set the quest properly in the game canvas.
    public void setQuestInCanvas(bool isCallFromStart = false)
    {
        LevelInfo levelInfo = GameController.Instance.selectedLevelInfo;
        if (isCallFromStart)
        {
            //if the function is called for the first time.
            // then setting the quest object to false, in the question checklist.
            foreach (AnimalQuestObjects animalQuestObj in animalQuestObjects)
            {
                animalQuestObj.questObject.SetActive(false);
            }
            //disable the quest background
            questBackground.gameObject.SetActive(false);
            if (levelInfo.animalsToKill.Length == 0)
            {
                return;
            }
            //enable the quest background, if the quest lenght is greated than 0.
            questBackground.gameObject.SetActive(true);
        }
        int i = -1;
        //for each quest in question
        foreach (AnimalsToKill animalsToKill in levelInfo.animalsToKill)
        {
            GameObject questObject = getQuestObject(animalsToKill.animalType);
            if (isCallFromStart)
            {
                //set the displaying quests enable
                if (animalsToKill.totalAnimals > 0 && questObject != null)
                {
                    questObject.SetActive(true);
                }
                i++;
            }
            //if the quest object is found. that means the quest object 
            //related to the animal check list of the level is found
            if (questObject != null)
            {
                //get the text components in the quest object, which are countdown text and total text.
                Text countDownText = questObject.transform.GetChild(0).GetComponent<Text>();
                Text totalText = questObject.transform.GetChild(1).GetComponent<Text>();

                if (animalsToKill.countOfAnimalsToKill < 0)
                {
                    return;
                }
                //set the countdown text in the canvas
                countDownText.text = (animalsToKill.totalAnimals - animalsToKill.countOfAnimalsToKill).ToString();
                //set the total animals count of qustion.
                totalText.text = "/ " + animalsToKill.totalAnimals;
                if (isCallFromStart)
                {
                    //animate the quest according to the index
                    RectTransform questRectTransform = questObject.GetComponent<RectTransform>();
                    questRectTransform.anchoredPosition = new Vector2(questRectTransform.anchoredPosition.x, 40 * -i - 60);
                    questBackground.sizeDelta = new Vector2(questBackground.sizeDelta.x, 50 * (i + 1) + 30);
                }
            }
        }
    }
    //return the quest object with the related animals type is found
    private GameObject getQuestObject(AnimalTypeEnum animalType)
    {
        foreach (AnimalQuestObjects animalQuestObjects in animalQuestObjects)
        {
            if (animalQuestObjects.animalType == animalType)
            {
                return animalQuestObjects.questObject;
            }
        }
        return null;
    }
}
