/*
 * Runs the end-of-game scene. On start it steps a rate-us counter kept in PlayerPrefs, and may
 * show the rate dialog first. It then shows the result screen that GameController stored under
 * GAME_ENDED_SCREEN before it loaded this scene. The dialog's Yes and No buttons close the dialog
 * and fall through to that same result screen. The other handlers reset Time.timeScale, show the
 * loading image and load the gameplay, level selection or main menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameCompleteButtonHandler : MonoBehaviour
{
    public GameObject loadingImage;
    public GameObject gameCompleteScreen;
    public GameObject gameFailedScreen;
    public GameObject timesUpScreen;
    public GameObject RateDialog;

    // Use this for initialization
    void Start()
    {
        Manage_Rate_Us();
    }


    /// <summary>
    /// Reads the stored end reason, which defaults to 0 when absent, and activates the matching
    /// screen. A value that matches none of the three cases activates nothing.
    /// </summary>
    public void ManageDialogues()
    {
        switch ((GameEndedScreensEnum)PlayerPrefs.GetInt(PrefsConstants.GAME_ENDED_SCREEN, 0))
        {
            case GameEndedScreensEnum.GAME_FAILED:
                gameFailedScreen.SetActive(true);
                break;
            case GameEndedScreensEnum.GAME_COMPLETE:
                gameCompleteScreen.SetActive(true);
                break;
            case GameEndedScreensEnum.TIMES_UP:
                timesUpScreen.SetActive(true);
                break;
        }
    }

  

    /// <summary>
    /// The counter cycles 0, 1, 2, 0, so the rate dialog appears on one visit in three. At 0 it
    /// shows the dialog and leaves the result screen to the dialog's buttons. At 1 and 2 it goes
    /// straight to the result screen, and 2 resets the count. Any other stored value shows neither
    /// the dialog nor a screen.
    /// </summary>
    void Manage_Rate_Us()
    {
        switch(PlayerPrefs.GetInt("Rate_us_bool_manager"))
        {
            case 0:
                RateDialog.SetActive(true);
                PlayerPrefs.SetInt("Rate_us_bool_manager",PlayerPrefs.GetInt("Rate_us_bool_manager")+1);
                break;
            case 1:
                Debug.Log("rate us");
                RateDialog.SetActive(false);
                ManageDialogues();
                PlayerPrefs.SetInt("Rate_us_bool_manager", PlayerPrefs.GetInt("Rate_us_bool_manager") + 1);
                break;
            case 2:
                PlayerPrefs.SetInt("Rate_us_bool_manager", 0);
                Debug.Log("rate us");
                RateDialog.SetActive(false);
                ManageDialogues();
                break;
            
        }
        Debug.Log("rtttt"+PlayerPrefs.GetInt("Rate_us_bool_manager"));
    }

  public void RateDialogYesButton_YesButton_OnClickListener()
  {
        BasicSoundsManager.Instance.playButtonSound();
        Application.OpenURL(AdNetwork.rateUsLink());
        // Stores the rate flag and saves prefs at once, before the dialog closes.
        PlayerPrefs.SetInt("rate", 1);
        PlayerPrefs.Save();
        RateDialog.SetActive(false);
        ManageDialogues();
  }
        
   public void RateDialogNoButton_NoButton_OnClickListener()
    {
        BasicSoundsManager.Instance.playButtonSound();
        RateDialog.SetActive(false);
        ManageDialogues();
    } 
  
    public void restartButtonPressed()
    {

        // Restores normal time in case gameplay left it paused or slowed before this scene.
        Time.timeScale = 1;
        loadingImage.SetActive(true);
        BasicSoundsManager.Instance.playButtonSound();
        SceneManager.LoadScene(PrefsConstants.GAME_PLAY_SCENE_NAME);
    }

    public void nextLevel()
    {
        Time.timeScale = 1;

        int currentSelectedLevel = GameController.Instance.selectedLevel;
        BasicSoundsManager.Instance.playButtonSound();

        int totalLevels = PlayerPrefs.GetInt(PrefsConstants.TOTAL_LEVELS, 10);

        currentSelectedLevel++;
        Debug.Log("current level is : " + currentSelectedLevel + ", total level : " + totalLevels);
        // Clamping keeps the index inside 0..totalLevels-1. Finishing level 9 of 10 gives 10,
        // which clamps to 9, so the last level is replayed.
        currentSelectedLevel = Mathf.Clamp(currentSelectedLevel, 0, totalLevels - 1);
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, currentSelectedLevel);

        // Reuses the restart path, which reloads the gameplay scene; that scene then reads
        // SELECTED_LEVEL.
        restartButtonPressed();
    }

    public void moveToSelectionScreen()
    {
        loadingImage.SetActive(true);
        SceneManager.LoadScene(PrefsConstants.LEVEL_SELECTION_SCENE_NAME);
    }

    public void backToMainMenu()
    {
        Time.timeScale = 1;
        loadingImage.SetActive(true);
        BasicSoundsManager.Instance.playButtonSound();
        SceneManager.LoadScene(PrefsConstants.MAIN_MENU_SCENE_NAME);
    }


}
