using UnityEngine;

/// <summary>
/// Puts the help of its control in HelpManager's queue when the control is enabled, unless that
/// help was shown (in this run, or saved under the key HelpManager writes), and takes it out when
/// the control is disabled.
/// </summary>
public class ShowHelpOnEnable : MonoBehaviour
{
    public HelpObject helpObject;
    [HideInInspector] public bool isHelpShownOnce = false;
    //while the help is on the help screen the control is not queued again
    private bool isHelpShowing = false;

    void OnEnable()
    {
        if (isHelpShownOnce || isHelpShowing || PlayerPrefs.GetInt(PrefsConstants.START_HELP_SHOWN_ONCE + "_" + gameObject.name, 0) == 1)
        {
            return;
        }
        HelpManager.Instance.addItemToHelpPriorityQueue(helpObject);
    }

    void OnDisable()
    {
        if (!isHelpShowing)
        {
            HelpManager.Instance.removeItemFromHelpPriorityQueue(helpObject);
        }
    }

    public void objectHelpShowStart()
    {
        isHelpShowing = true;
    }

    public void objectHelpShowFinish()
    {
        isHelpShowing = false;
    }
}
