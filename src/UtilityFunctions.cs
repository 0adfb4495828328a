using UnityEngine;
using UnityEngine.Events;

public class UtilityFunctions : MonoBehaviour
{
    //this function find the child according to tag 
    public static GameObject FindChildWithTag(GameObject parent, string tag)
    {
        Transform t = parent.transform;

        foreach (Transform tr in t)
        {
            if (tr.CompareTag(tag))
            {
                return tr.gameObject;
            }
        }

        return null;
    }

    //this function return all the chlid objects of a gameobject, with flag which include 
    //only active object or all opjects
    public static GameObject[] GetAllChildren(GameObject parent, bool includeInActive = false)
    {
        Transform parentTransform = parent.transform;
        GameObject[] objects = new GameObject[parentTransform.childCount];
        int i = 0;

        foreach (Transform child in parentTransform)
        {
            if (child.gameObject.activeSelf || includeInActive)
            {
                objects[i++] = child.gameObject;
            }
        }
        //only the listed children, without the empty places of the skipped ones
        System.Array.Resize(ref objects, i);
        return objects;
    }
}
