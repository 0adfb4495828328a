/*
 * Shows the level objective while freezing play: showObjectiveScreen pauses the timer, disables
 * every AnimalAIControl found, shows the screen and has Typer type the text. Typer calls
 * showObjectiveScreenOKButton when typing ends, swapping the skip button for OK. Pressing OK hides
 * the screen, resumes the timer and re-enables the same animals. Two seconds later it shows the
 * start help if that help was never marked as shown.
 */
using MalbersAnimations;
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveManager : MonoBehaviour
{
    public static ObjectiveManager Instance;
    public GameObject objectiveScreen;
    public GameObject objectiveScreenOkButton;
    public GameObject objectiveScreenSkipButton;
    public Typer typerText;

    public Animator gamePlayHelpAnimator;
    public Toggle helpToggle;

    [HideInInspector] public bool isObjectiveShown = false;

    private AnimalAIControl[] animalsWithAI;
    // Use this for initialization
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Must run after showObjectiveScreen, which fills animalsWithAI; only the animals found then
    /// are re-enabled.
    /// </summary>
    public void ObjectiveOkButtonPressed()
    {
        objectiveScreen.SetActive(false);
        isObjectiveShown = true;
        Timer.Instance.resumeTimer();
        // Invoke calls the private method by name, so renaming showStartControlsHelp means
        // changing this string too.
        Invoke("showStartControlsHelp", 2f);

        //start animal to perfomr ai tasks
        foreach (AnimalAIControl animalAIControl in animalsWithAI)
        {
            animalAIControl.enabled = true;
        }

        BasicSoundsManager.Instance.playSound(BasicSoundType.ButtonSound);
    }

    public void showObjectiveScreenOKButton()
    {
        objectiveScreenSkipButton.SetActive(false);
        objectiveScreenOkButton.SetActive(true);
    }

    private void showStartControlsHelp()
    {
        var isHelpShown = PlayerPrefs.GetInt(PrefsConstants.START_HELP_SHOWN_ONCE, 0);
        if (isHelpShown == 0)
        {
            HelpManager.Instance.showHelpOfPriorityQueueItem();
        }
    }

    public void showObjectiveScreen(string words)
    {
        animalsWithAI = FindObjectsOfType<AnimalAIControl>();
        Timer.Instance.pauseTimer();
        //stopping animal ai to perform task
        foreach (AnimalAIControl animalAIControl in animalsWithAI)
        {
            animalAIControl.enabled = false;
        }

        objectiveScreen.SetActive(true);
        typerText.showObjective(words);
    }

    public void toggleGamePlayHelp(bool status)
    {
        gamePlayHelpAnimator.SetBool("isOpen", status);

        BasicSoundsManager.Instance.playSound(BasicSoundType.ButtonSound);
    }

    public void setGamePlayHelpText(string words)
    {
        // Writes to the Text on the animator object's first child, then turns the help toggle on.
        gamePlayHelpAnimator.transform.GetChild(0).GetComponent<Text>().text = words;
        helpToggle.isOn = true;
    }
}
