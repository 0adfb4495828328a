using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the timer in ther gameplay screen
/// </summary>
public class Timer : MonoBehaviour
{
    //singleton instance, which can be accessible from anywhere
    public static Timer Instance;

    //time in minutes
    private float minutes;
    //time in seconds
    private float seconds;
    //time in milliseconds
    private float miliseconds;

    //text component to show time in the screen
    private Text timerText;
    //boolean which indiacte that the timer has started,
    //used to stop the timer when nescessary
    public bool isTimerStart = false;

    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        timerText = gameObject.GetComponent<Text>();
    }

    /// <summary>
    /// this function is called from gamecontroller script, which sets the time to the timer according to 
    /// the level selected, and start the timer.
    /// </summary>
    /// <param name="minutes">
    /// set the time in minutes to the timer
    /// </param>
    public void startTimer(float minutes)
    {
        this.minutes = minutes;
        if (minutes >= 1)
        {
            //start the timer.
            isTimerStart = true;
        }
    }

    //pause the timer, so that we can manage the game.
    public void pauseTimer()
    {
        isTimerStart = false;
    }

    //resume the timer
    public void resumeTimer()
    {
        isTimerStart = true;
    }

    // Update is called once per frame
    void Update()
    {
        //if isTimerStart variable is false, then don't execute the code below.
        if (isTimerStart == false)
        {
            return;
        }
        if (miliseconds <= 0)
        {
            //if seconds are zero and miliseconds are zero, then decrement 1 from minutes.
            if (seconds <= 0)
            {
                minutes--;
                seconds = 59;
            }
            //if seconds is grater than zero and miliseconds equals to zero then decrement -1 in seconds,
            // because one second is passed.
            else if (seconds >= 0)
            {
                seconds--;
            }
            //set the milisenconds back to 100 for looping
            miliseconds = 100f;
        }
        //get delta time to subtract from milisenconds
        miliseconds -= Time.deltaTime * 100f;

        //set the minutes and seconds strings in the timer text
        timerText.text = string.Format("{0:00} : {1:00}", minutes, seconds);

        //if minutes and seconds are equal to zero, then that means the time is up.
        if (minutes == 0 && seconds == 0)
        {
            if (GameController.Instance.checkForAllTaskCompletion())
            {
                Debug.Log("All task are completed");
                GameController.Instance.GameCompleted();
            }
            else
            {
                GameController.Instance.TimesUp();
            }
        }
    }
    IEnumerator TimesUp_Delay()
    {
        yield return new WaitForSeconds(3);
    }
}
