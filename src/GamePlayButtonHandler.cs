/*
 * Gameplay button actions. Restart and main menu reset time and volume before loading a scene,
 * pause slows time and mutes audio, and resume restores both.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GamePlayButtonHandler : MonoBehaviour
{
	public GameObject pauseScreen;
	

	public void restartButtonPressed()
	{

		AudioListener.volume = 1;
		Time.timeScale = 1;
		BasicSoundsManager.Instance.playButtonSound();
		SceneManager.LoadScene(PrefsConstants.GAME_PLAY_SCENE_NAME);
	}


	public void pauseButtonPressed()
	{
		// Uses 0.01 rather than 0, so time still advances at one hundredth of normal speed while
		// paused.
		Time.timeScale = 0.01f;
		pauseScreen.SetActive(true);
		AudioListener.volume = 0;

		// The static flag alternates between the two ad calls on successive pauses.
		if (AdNetwork._is_AlternateAd_pause)
		{
          AdNetwork.Game_Over_Pause_Ads();

          AdNetwork.PreLoad_AdMobInterstitial();

			Debug.Log("_is_AlternateAd_restart_next-Videoooooooo");


			AdNetwork._is_AlternateAd_pause = false;
		}
		else
		{
			AdNetwork.Show_Interstitials_Iron_nd_AdMob();

			AdNetwork._is_AlternateAd_pause = true;

		  Debug.Log("_is_AlternateAd_restart_next-AdmobbbbbbbbbbIroooonnn");
		}
	}



	public void resumeButtonPressed()
	{
		pauseScreen.SetActive(false);
		AudioListener.volume = 1;
		BasicSoundsManager.Instance.playButtonSound();
		Time.timeScale = 1;
	}

	public void backToMainMenu()
	{
		Time.timeScale =1;
		AudioListener.volume = 1;
		BasicSoundsManager.Instance.playButtonSound();
		SceneManager.LoadScene(PrefsConstants.MAIN_MENU_SCENE_NAME);
	}
}
