/*
 * Runs a tutorial queue that highlights one UI control at a time. Help items are kept sorted by
 * priority, highest first, and isHelpToShow allows only one on screen at once. Showing an item
 * moves the control and its dependant controls under helpScreen, then adds an animator and an
 * event trigger. The trigger, or an OK button, schedules hideHelp, which restores parents, records
 * the help as seen in PlayerPrefs or queues its moreHelp text, and schedules the next item. Update
 * keeps the highlighted control active while its help is on screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class HelpManager : MonoBehaviour
{
    public static HelpManager Instance;

    public GameObject helpScreen;
    public Text helpText;
    public Button helpTextOkButton;


    /// <summary>
    /// Re-sorted by descending priority after every add, so index 0 is always the next item.
    /// </summary>
    private List<PriorityListObj> priorityList = new List<PriorityListObj>();

    private HelpObject lastHelpObject;
    private Transform objCurrentParent;
    private Transform[] dependantControlParents;
    public float helpScreenHidingTime = 2;
    public float nextHelpDelayTime = 1;

    private bool isHelpToShow = true;
    private bool isForcedOn;

    void Awake()
    {
        Instance = this;

    }

    public void addItemToHelpPriorityQueue(HelpObject helpObject)
    {
        PriorityListObj priorityListObj = new PriorityListObj(helpObject);
        priorityList.Add(priorityListObj);
        // List.Sort is not stable, so items of equal priority may change order.
        priorityList.Sort((x, y) => y.helpObject.priority.CompareTo(x.helpObject.priority));
        // Items added before the objective screen has been shown are only queued; they wait for a
        // later call that starts the queue.
        if (ObjectiveManager.Instance.isObjectiveShown)
            Invoke("showHelpOfPriorityQueueItem", helpObject.showHelpDelayTime);
    }

    public void removeItemFromHelpPriorityQueue(HelpObject helpObject)
    {
        // Removes every entry wrapping this help object, duplicates included.
        priorityList.RemoveAll(x => x.helpObject == helpObject);
    }

    /// <summary>
    /// Does nothing while a help is on screen. The dequeued item then waits its own
    /// showHelpDelayTime again; when called from addItemToHelpPriorityQueue, a delay of 2 means
    /// about 4 seconds in all.
    /// </summary>
    public void showHelpOfPriorityQueueItem()
    {
        if (isHelpToShow)
        {
            if (priorityList.Count == 0)
                return;
            HelpObject helpObject = priorityList[0].helpObject;
            if (priorityList.Count != 0)
                priorityList.RemoveAt(0);
            // Cleared when the item is dequeued, not when it is shown, so calls during the delay
            // cannot start a second help.
            isHelpToShow = false;
            Debug.Log("help object name " + helpObject.controlToBeShown.name);
            StartCoroutine(showTimedHelp(helpObject, helpObject.showHelpDelayTime));
        }
    }

    private IEnumerator showTimedHelp(HelpObject helpObject, float delay = 0)
    {
        yield return new WaitForSeconds(delay);


        helpScreen.SetActive(true);
        if (!helpObject.controlToBeShown.activeSelf)
        {
            helpObject.controlToBeShown.SetActive(true);
        }
        lastHelpObject = helpObject;
        helpText.text = helpObject.helpDescription;
        addEventTriggers(lastHelpObject);
        Animator animator = helpObject.controlToBeShown.AddComponent<Animator>();
        animator.runtimeAnimatorController = loadAnimator();

        // Saves the original parents by index so hideHelp can put each dependant control back. The
        // dependant array must keep its length until then.
        dependantControlParents = new Transform[helpObject.dependantControlToBeShown.Length];

        for (int i = 0; i < helpObject.dependantControlToBeShown.Length; i++)
        {
            dependantControlParents[i] = helpObject.dependantControlToBeShown[i].transform.parent;
            helpObject.dependantControlToBeShown[i].transform.SetParent(helpScreen.transform);
            helpObject.dependantControlToBeShown[i].gameObject.SetActive(true);
        }

        if (lastHelpObject != null)
        {
            objCurrentParent = lastHelpObject.controlToBeShown.transform.parent;
            // objCurrentParent keeps the control's old parent for hideHelp.
            lastHelpObject.controlToBeShown.transform.parent = helpScreen.transform;
            ShowHelpOnEnable help = lastHelpObject.controlToBeShown.GetComponent<ShowHelpOnEnable>();
            // The control must carry a ShowHelpOnEnable component; its start hook runs after the
            // move.
            help.objectHelpShowStart();

        }

    }

    public void hideHelp()
    {
        helpScreen.SetActive(false);
        // Scheduling the next item before resetting isHelpToShow works because Invoke runs on a
        // later frame, after the flag is true again.
        if (priorityList.Count != 0)
            Invoke("showHelpOfPriorityQueueItem", nextHelpDelayTime);
        isHelpToShow = true;
        if (lastHelpObject != null)

        {
            ShowHelpOnEnable help = lastHelpObject.controlToBeShown.GetComponent<ShowHelpOnEnable>();
            Animator animator = lastHelpObject.controlToBeShown.GetComponent<Animator>();
            if (animator)
            {
                Destroy(animator);
            }
            help.isHelpShownOnce = true;
            // A non-empty moreHelp becomes the next description and is then cleared, so the
            // follow-up is queued once. Only when no follow-up remains is the control marked seen
            // in PlayerPrefs, under a key built from its object name.
            if (help.helpObject.moreHelp != string.Empty)
            {
                help.helpObject.helpDescription = help.helpObject.moreHelp;
                help.helpObject.moreHelp = string.Empty;
                addItemToHelpPriorityQueue(help.helpObject);
            }
            else
            {
                PlayerPrefs.SetInt(PrefsConstants.START_HELP_SHOWN_ONCE + "_" + help.gameObject.name, 1);
            }


            help.objectHelpShowFinish();

            lastHelpObject.controlToBeShown.transform.localScale = Vector3.one;
            lastHelpObject.controlToBeShown.transform.parent = objCurrentParent;

            for (int i = 0; i < lastHelpObject.dependantControlToBeShown.Length; i++)
            {
                lastHelpObject.dependantControlToBeShown[i].transform.SetParent(dependantControlParents[i]);
            }
            // A control that Update had to force on is turned off again here.
            if (isForcedOn)
            {
                Debug.Log("is Forced on is false ");
                isForcedOn = false;
                lastHelpObject.controlToBeShown.SetActive(false);
            }
            lastHelpObject = null;

        }
    }

    private void addEventTriggers(HelpObject helpObject)
    {
        GameObject objToBeShown = helpObject.controlToBeShown;
        // For BeginDrag the trigger goes on the control's first child, which must exist. The
        // reassignment leaves the same object, so controlToBeShown is unchanged.
        if (helpObject.triggerTypes == TriggerTypes.BeginDrag)
        {
            objToBeShown = objToBeShown.transform.gameObject;
        }
        helpObject.controlToBeShown = objToBeShown;
        TriggerTypes type = helpObject.triggerTypes;

        EventTrigger trigger;
        if (helpObject.triggerTypes == TriggerTypes.BeginDrag)
        {
            trigger = objToBeShown.transform.GetChild(0).gameObject.AddComponent<EventTrigger>();
        }
        else
        {
            trigger = objToBeShown.AddComponent<EventTrigger>();
        }

        var entry = new EventTrigger.Entry();

        // On the first event the listener removes itself, hides the OK button and schedules
        // hideHelp after helpScreenHidingTime.
        entry.callback.AddListener((data) =>
        {
            entry.callback.RemoveAllListeners();
            helpTextOkButton.gameObject.SetActive(false);
            Invoke("hideHelp", helpScreenHidingTime);
        });
        switch (type)
        {
            case TriggerTypes.click:
                entry.eventID = EventTriggerType.PointerDown;
                break;
            case TriggerTypes.BeginDrag:
                entry.eventID = EventTriggerType.BeginDrag;
                break;
            case TriggerTypes.Drag:
                entry.eventID = EventTriggerType.Drag;
                break;
            // This case wires the OK button instead and returns before adding the entry, so the
            // EventTrigger added above stays empty.
            case TriggerTypes.ExtraOkButton:
                helpTextOkButton.gameObject.SetActive(true);
                helpTextOkButton.onClick.AddListener(() =>
                {
                    helpTextOkButton.onClick.RemoveAllListeners();
                    Invoke("hideHelp", 0);
                    helpTextOkButton.gameObject.SetActive(false);

                });
                return;


        }
        trigger.triggers.Add(entry);

    }





    private RuntimeAnimatorController loadAnimator()
    {
        return Resources.Load("ScaleUpDown") as RuntimeAnimatorController;
    }

    // Update is called once per frame
    void Update()
    {
        //Fix for the object as it sometimes become off. 
        if (!isHelpToShow && lastHelpObject != null && !isForcedOn)
        {
            // While help is showing, a control found inactive is re-enabled once and marked
            // isForcedOn. That flag stops further checks here and tells hideHelp to turn the
            // control off afterwards.
            if (!lastHelpObject.controlToBeShown.activeSelf)
            {
                isForcedOn = true;
                lastHelpObject.controlToBeShown.SetActive(true);
            }
        }
        else if (isForcedOn && isHelpToShow && lastHelpObject != null)
        {
            Debug.Log("forced off now");
        }

    }



}
