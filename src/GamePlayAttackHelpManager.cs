/*
 * Shows combat hints chosen by the current weapon. A shown-flag per hint stops most of them from
 * repeating. When a hint names a button, that button gets an animator controller loaded from
 * Resources and a pointer-down trigger that hides the hint one second after the press; hideHelp
 * removes both again. Hints appear only after setHelpTrigger(true), and showNextHelp asks for a
 * hint three seconds later.
 */
using MalbersAnimations.HAP;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class GamePlayAttackHelpManager : MonoBehaviour
{
    public static GamePlayAttackHelpManager Instance;
    [Header("Help Strings")]
    public GamePlayAttackHelpObject chaseHelp;
    public GamePlayAttackHelpObject selectWeaponHelp;
    public GamePlayAttackHelpObject pressAimHelp;
    public GamePlayAttackHelpObject fireHelp;
    public GamePlayAttackHelpObject swordAttackHelp;
    public GamePlayAttackHelpObject playerRidingHelp;
    public Text gamePlayAttackHelpText;

    public RiderCombat riderCombat;

    private bool helpTrigger = false;
    GameObject objectToHighLight;
    EventTrigger highLightTrigger;

    private bool swordHelpShown, chaseHelpShown, aimHelpShown, fireHelpShown, selectWeaponHelpShown;



    // Use this for initialization
    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Sets the flag that gates showAttackHelp.
    /// </summary>
    public void setHelpTrigger(bool status)
    {
        if (status)
        {
            helpTrigger = true;

        }
        else
        {
            helpTrigger = false;
        }

    }



    public void showNextHelp()
    {
        Invoke("showAttackHelp", 3);
    }


    /// <summary>
    /// The sword, gun and no-weapon cases each return early once their flag is set, so a hint is
    /// never re-shown or re-highlighted. For a gun, aiming shows the fire hint under aimHelpShown;
    /// otherwise it shows the press-aim hint under fireHelpShown.
    /// </summary>
    public void showAttackHelp()
    {


        if (!helpTrigger)
        {
            Debug.Log("No Help Trigger Found");
            return;
        }

        switch (WeaponManager.Instance.getCurrentWeaponType())
        {
            case WeaponType.Sword:
                if (swordHelpShown)
                    return;
                swordHelpShown = true;
                gamePlayAttackHelpText.text = swordAttackHelp.helpString;
                objectToHighLight = swordAttackHelp.buttonToHighlight;
                Debug.Log("Sword is selected, show help for it ");
                break;
            case WeaponType.Gun:
                if (riderCombat.IsAiming)
                {
                    if (aimHelpShown)
                        return;
                    aimHelpShown = true;
                    Debug.Log("Aiming");
                    objectToHighLight = fireHelp.buttonToHighlight;
                    gamePlayAttackHelpText.text = fireHelp.helpString;
                }

                else
                {
                    if (fireHelpShown)
                        return;
                    fireHelpShown = true;
                    Debug.Log("Show Aim help");
                    objectToHighLight = pressAimHelp.buttonToHighlight;
                    gamePlayAttackHelpText.text = pressAimHelp.helpString;
                }


                Debug.Log("Gun is selected, show help for it ");
                break;
            case WeaponType.None:
                if (selectWeaponHelpShown)
                    return;
                selectWeaponHelpShown = true;
                Debug.Log("No Weapon Selected for help");
                objectToHighLight = selectWeaponHelp.buttonToHighlight;
                gamePlayAttackHelpText.text = selectWeaponHelp.helpString;

                break;


        }
        gamePlayAttackHelpText.gameObject.SetActive(true);
        if (objectToHighLight)
        {
            // If AddComponent returns null, the method returns and the button gets neither the
            // animation nor the trigger.
            Animator animator = objectToHighLight.AddComponent<Animator>();
            if (animator == null)
            {
                return;
            }
            animator.runtimeAnimatorController = loadAnimator();
            addEventTriggers(objectToHighLight);
        }
    }


    public void showRidingHelp()
    {
        gamePlayAttackHelpText.text = playerRidingHelp.helpString;
        gamePlayAttackHelpText.gameObject.SetActive(true);
        Invoke("hideHelp", 3);
    }
    /// <summary>
    /// The shown flag is set only after a sword or fire hint has appeared, so earlier chase hints
    /// can repeat. Every call hides the text after three seconds.
    /// </summary>
    public void showChaseHelp()
    {
        if (chaseHelpShown)
            return;
        if (swordHelpShown || fireHelpShown)
            chaseHelpShown = true;
        Debug.Log("show chase help");
        gamePlayAttackHelpText.text = chaseHelp.helpString;
        gamePlayAttackHelpText.gameObject.SetActive(true);
        Invoke("hideHelp", 3);

    }

    /// <summary>
    /// Keeps the new trigger in highLightTrigger so hideHelp can destroy it. The listener removes
    /// itself on the first press, so one press schedules exactly one hideHelp.
    /// </summary>
    private void addEventTriggers(GameObject ControlToBeShown)
    {
        EventTrigger trigger = highLightTrigger = ControlToBeShown.AddComponent<EventTrigger>();
        var entry = new EventTrigger.Entry();

        entry.callback.AddListener((data) =>
        {
            entry.callback.RemoveAllListeners();
            Invoke("hideHelp", 1);
        });
        entry.eventID = EventTriggerType.PointerDown;
        trigger.triggers.Add(entry);
    }


    private RuntimeAnimatorController loadAnimator()
    {
        return Resources.Load("ScaleUpDown") as RuntimeAnimatorController;
    }



    /// <summary>
    /// Hides the text, then destroys the trigger and the highlight animator if they exist; Unity's
    /// object checks skip components that are already destroyed.
    /// </summary>
    public void hideHelp()
    {
        gamePlayAttackHelpText.gameObject.SetActive(false);
        if (highLightTrigger)
        {
            Destroy(highLightTrigger);
        }
        if (!objectToHighLight)
            return;
        Animator animator = objectToHighLight.GetComponent<Animator>();
        if (animator)
        {
            Destroy(animator);
        }
    }



}
/// <summary>
/// Inspector pair holding a hint's text and the optional button to highlight.
/// </summary>
[System.Serializable]
public class GamePlayAttackHelpObject{
    public string helpString;
    public GameObject buttonToHighlight;
}
