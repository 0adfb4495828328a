/*
 * Plays short UI and event sounds for other scripts through a static Instance. Start adds one
 * AudioSource to this object for each assigned clip. playSound restarts the chosen source, or only
 * stops it when play is false.
 */
using UnityEngine;


public class BasicSoundsManager : MonoBehaviour
{
    public static BasicSoundsManager Instance;
    [SerializeField] public AudioClip buttonClickSound;
    [SerializeField] public AudioClip eventSound;
    AudioSource buttonClickAudioSource;
    AudioSource eventSoundAudioSource;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // A source exists only for a clip set in the inspector. Calls to playSound need that clip
        // to be assigned and Start to have run.
        if (buttonClickSound)
        {
            buttonClickAudioSource = gameObject.AddComponent<AudioSource>();
            buttonClickAudioSource.clip = buttonClickSound;
        }
        if (eventSound)
        {
            eventSoundAudioSource = gameObject.AddComponent<AudioSource>();
            eventSoundAudioSource.clip = eventSound;
        }
    }

    public void playSound(BasicSoundType basicSoundType=BasicSoundType.ButtonSound,bool play=true)
    {
        switch (basicSoundType)
        {
            case BasicSoundType.ButtonSound:
                // Stopping before Play restarts the clip from its start; with play false the call
                // only silences it.
                buttonClickAudioSource.Stop();
                if (play)
                {
                    buttonClickAudioSource.Play();
                }
                
                break;

            case BasicSoundType.EventSound:
                eventSoundAudioSource.Stop();
                if (play)
                {
                    eventSoundAudioSource.Play();
                }
                break;
        }
       
    }

    //for buttons
    public void playButtonSound()
    {
        // This wrapper takes no parameters, so it can be wired to a button's OnClick.
        playSound(BasicSoundType.ButtonSound);
    }
}
