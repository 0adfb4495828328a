using System;
using UnityEngine;
using UnityEngine.Events;

//objects to enable and disable on an event, and an event invoked after both are applied
[Serializable]
public class CustomEvent
{
    public GameObject[] objectsToEnable;
    public GameObject[] objectsToDisable;
    public UnityEvent OnCompletionEvent;
}
