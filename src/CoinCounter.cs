/*
 * Animates a UI Text counting up from zero to maxValue in steps of five per frame. The attached
 * AudioSource plays while the count runs and is stopped once the target is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinCounter : MonoBehaviour
{
    Text text;
    int currentValue;
    public int maxValue;
    AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        text = gameObject.GetComponent<Text>();
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // With a maxValue of zero or less the count never starts and the text keeps its own
        // content.
        if (currentValue < maxValue)
        {
            // For example, with maxValue 12 the text shows 5, 10 and then 12, as the third step
            // clamps. The clamping frame starts no sound, and the next frame stops it.
            currentValue += 5;
            if (currentValue >= maxValue)
            {
                currentValue = maxValue;
            }
            else
            {
                if (!audioSource.isPlaying)
                {
                    audioSource.Play();
                }
            }
        
            text.text = currentValue.ToString();
        }
        else
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
      
    }
}
