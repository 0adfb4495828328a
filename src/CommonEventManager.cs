/*
 * Holds two configured event sets, for mounting and dismounting, plus a helper that briefly locks
 * the UI control just used. Each invoke method switches the listed GameObjects on or off and then
 * fires that set's completion event. Callers reach it through the static Instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CommonEventManager : MonoBehaviour
{
    [SerializeField]
    CustomEvent onMounted;

    [SerializeField]
    CustomEvent onDisMounted; 

    public static CommonEventManager Instance;
    Selectable delayedSelectable;
    

    void Awake()
    {
        Instance = this;
    }

  
    public void invokeOnMounted()
    {
        // Enabling runs before disabling, so an object listed in both ends up inactive. The
        // completion event fires only after all objects are switched.
        foreach (var item in onMounted.objectsToEnable)
        {
            item.SetActive(true);
        }
        foreach (var item in onMounted.objectsToDisable)
        {
            item.SetActive(false);
        }      

        onMounted.OnCompletionEvent.Invoke();
    }

    public void invokeOnDisMounted()
    {
        foreach (var item in onDisMounted.objectsToEnable)
        {
            item.SetActive(true);
        }
        foreach (var item in onDisMounted.objectsToDisable)
        {
            item.SetActive(false);
        }

        onDisMounted.OnCompletionEvent.Invoke();
    }


    /// <summary>
    /// Makes the selected control non-interactable for delayTime seconds. Nothing happens when no
    /// object is selected or the object has no Selectable.
    /// </summary>
    public void buttonInteractionDelay(float delayTime)
    {
        GameObject g = EventSystem.current.currentSelectedGameObject;
        if (!g)
        {
            return;
        }

        // Each call overwrites this field, but the coroutine keeps its own reference, so
        // overlapping delays each re-enable their own control.
        delayedSelectable = g.GetComponent<Selectable>();
        if (delayedSelectable)
        {
            delayedSelectable.interactable = false;
            StartCoroutine(buttonInteractionOn(delayedSelectable, delayTime));  
        }
    }

    IEnumerator buttonInteractionOn(Selectable selectable, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        selectable.interactable = true;
    }
}
