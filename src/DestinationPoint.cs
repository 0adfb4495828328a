using UnityEngine;


public class DestinationPoint : MonoBehaviour
{
    /// <summary>
    /// This makes each point report only the first matching entry that the manager takes.
    /// Later entries are ignored.
    /// </summary>
    bool isWaitingForArrival = true;
    [TagSelector]
    public string comparingTag = "Animal";

    // Start is called before the first frame update
    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (isWaitingForArrival)
        {
            if (other.CompareTag(comparingTag))
            {
                // This is null if the collider has no Animal above it, and the manager then skips
                // its animal-type check.
                MalbersAnimations.Animal animal=other.GetComponentInParent< MalbersAnimations.Animal>();
                isWaitingForArrival = !DestinationPointManager.Instance.destinationReached(animal, gameObject);
            }
        }
    }
}
