using UnityEngine;
using MalbersAnimations;

public class PlayAnimalResp : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
