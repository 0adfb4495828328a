/*
 * Drives a Malbers Animal from on-screen UI buttons. switchInputListeners binds the handler to one
 * animal and rebuilds the listeners on the four buttons. Each listener sets an input flag on the
 * current animal and plays the click sound through BasicSoundsManager. A delayed coroutine clears
 * the jump and attack flags again. Other scripts reach the handler through the static Instance set
 * in Awake.
 */
using MalbersAnimations;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class AnimalInputHandler : MonoBehaviour
{
    public static AnimalInputHandler Instance;
    /// <summary>
    /// Listeners read this field when they fire, not when they are added, so they act on the animal
    /// last passed to switchInputListeners.
    /// </summary>
    Animal character;
    IEnumerator resetInputIEnumerator;
    private enum Input_Reset_Type { Jump, Attack }
    [Header("Animal Input Buttons")]
    public Button jumpButton;
    public Button speedButton;
    public Button attack1Button;
    public Button actionButton;

    [Header("Speed 3 sprites")]
    public Sprite walkSpeedSprite;
    public Sprite trotSpeedSprite;
    public Sprite runSpeedSprite;
    bool isCameraBasedInput=true;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

    }

    public void switchInputListeners(Animal animal)
    {
        character = animal;
        // Removing first keeps repeated switches from stacking script-added listeners, which would
        // otherwise set each flag and play the sound once per earlier switch.
        removeInputButtonListeners();
        addInputButtonsListeners();
        isCameraBasedInput = true;

    }

    public void addInputButtonsListeners()
    {
        jumpButton.onClick.AddListener(() =>
        {
            character.Jump = true;
            BasicSoundsManager.Instance.playSound();
            StartCoroutine(resetInput(Input_Reset_Type.Jump, 1));
        });


        // Shows the start speed before any press; a speed outside these three cases leaves the
        // sprite unchanged.
        switch (character.StartSpeed)
        {
            case Animal.Ground.walk:
                speedButton.GetComponent<Image>().overrideSprite = walkSpeedSprite;

                break;

            case Animal.Ground.trot:
                speedButton.GetComponent<Image>().overrideSprite = trotSpeedSprite;

                break;

            case Animal.Ground.run:
                speedButton.GetComponent<Image>().overrideSprite = runSpeedSprite;

                break;
        }

        speedButton.onClick.AddListener(() =>
        {
            character.ChangeSpeed = true;
            // The sprite follows whatever AnimalCurrentSpeed reports right after the change is
            // requested.
            switch (character.AnimalCurrentSpeed)
            {
                case Animal.Ground.walk:
                    speedButton.GetComponent<Image>().overrideSprite = walkSpeedSprite;

                    break;

                case Animal.Ground.trot:
                    speedButton.GetComponent<Image>().overrideSprite = trotSpeedSprite;

                    break;

                case Animal.Ground.run:
                    speedButton.GetComponent<Image>().overrideSprite = runSpeedSprite;

                    break;
            }

            BasicSoundsManager.Instance.playSound();
        });

        attack1Button.onClick.AddListener(() =>
        {
            character.Attack1 = true;
            BasicSoundsManager.Instance.playSound();
            StartCoroutine(resetInput(Input_Reset_Type.Attack, 0.2f));
        });

        actionButton.onClick.AddListener(() =>
        {
            // This class never clears Action after setting it.
            character.Action = true;

            BasicSoundsManager.Instance.playSound();
        });

    }
    public void removeInputButtonListeners()
    {
        jumpButton.onClick.RemoveAllListeners();
        speedButton.onClick.RemoveAllListeners();
        attack1Button.onClick.RemoveAllListeners();
        actionButton.onClick.RemoveAllListeners();
    }


    /// <summary>
    /// Waits delayTime seconds, then writes status, false by default, to the chosen flag. A jump
    /// press keeps Jump true for 1 s and an attack keeps Attack1 true for 0.2 s, and each press
    /// starts its own reset.
    /// </summary>
    IEnumerator resetInput(Input_Reset_Type inputResetType, float delayTime, bool status = false)
    {
        yield return new WaitForSeconds(delayTime);   

        switch (inputResetType)
        {
            case Input_Reset_Type.Jump:
                character.Jump = status;
                break;

            case Input_Reset_Type.Attack:
                character.Attack1 = status;
                break;
        }       
    }

    public void changeAnimalInput()
    {
        // The click sound plays even when no animal is bound.
        BasicSoundsManager.Instance.playSound();
        if(character == null)
        {
            Debug.Log("Character is null");
            return;
        }
        // Hands over the stored value and then flips it. After a switch, the first call turns
        // camera-based input on, the second turns it off, and so on.
        character.GetComponent<MalbersInput>().CameraBaseInput = isCameraBasedInput;
        isCameraBasedInput = !isCameraBasedInput;
    }
}
