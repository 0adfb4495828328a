using UnityEngine;
using UnityEngine.Events;

public class TriggerHandler : MonoBehaviour
{
    [TagSelector]
    public string playerComparingTag = "Player";                    //to detect following game object "player" on collision
    [TagSelector]
    public string animalComparingTag = "Animal";                    //to detect following game object "animal" on collision
    public UnityEvent TriggerEnterEvent;            //to invoke following unity event on the enter of a collider
    public UnityEvent TriggerExitEvent;               //to invoke following unity event on the exit of a collider
    private bool onceTriggered = false;
    // Use this for initialization
    void Start()
    {
    }
    private void OnTriggerEnter(Collider collider)
    {
        Debug.Log("collider : " + collider.name);
        if (onceTriggered)
        {
            return;
        }
        onceTriggered = true;
        Debug.Log("collided object entry name" + collider.gameObject.name + ", game object name : " + gameObject.name);
        TriggerEnterEvent.Invoke();
        if (collider.CompareTag(playerComparingTag))
        {
            GamePlayAttackHelpManager.Instance.showRidingHelp();
            Debug.Log("player is triggered without animal");
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        onceTriggered = false;
        TriggerExitEvent.Invoke();
        Debug.Log("collided object exit name" + collider.gameObject.name + ", game object name : " + gameObject.name);
        if (collider.CompareTag(playerComparingTag))
        {
            Debug.Log("player is exited without animal");
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
