using System;
using UnityEngine;

//the help of one control, shown on the help screen by HelpManager
[Serializable]
public class HelpObject
{
    public GameObject controlToBeShown;                              //control which is highlighted, it holds the ShowHelpOnEnable
    public GameObject[] dependantControlToBeShown = new GameObject[0]; //controls which are shown on the help screen with it
    public string helpDescription = string.Empty;
    public string moreHelp = string.Empty;                           //help which is shown after the first one, empty if none
    public int priority;                                             //higher priority help is shown first
    public float showHelpDelayTime;
    public TriggerTypes triggerTypes;                                //how the player uses the control to end the help
}

//an entry of HelpManager's priority list
public class PriorityListObj
{
    public HelpObject helpObject;

    public PriorityListObj(HelpObject helpObject)
    {
        this.helpObject = helpObject;
    }
}
