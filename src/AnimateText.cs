using UnityEngine;

/// <summary>
/// A text which shows for a moment: when enabled it hides itself after showTime seconds.
/// </summary>
public class AnimateText : MonoBehaviour
{
    public float showTime = 1.5f;

    void OnEnable()
    {
        Invoke("hideText", showTime);
    }

    void hideText()
    {
        gameObject.SetActive(false);
    }
}
