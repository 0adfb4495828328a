/*
 * Handles the main menu buttons: each plays the button sound, the link buttons open URLs, and Play
 * shows a loading image and an interstitial before loading level selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuButtonHandler : MonoBehaviour
{
    public GameObject loadingImage;
    public GameObject claimDialog;
    public GameObject coinsAnimText;
    // Use this for initialization
    public void Start()
    {
        // Any stored value other than 1, including the missing key's default of 0, shows the bonus
        // dialog on every visit to this scene.
        var firstTimeClaim = PlayerPrefs.GetInt(PrefsConstants.FIRST_TIME_BONUS_CLAIM, 0) == 1 ? false : true;
        if (firstTimeClaim)
        {
            claimDialog.SetActive(true);
        }
    }

    public void moreAppsClicked()
    {
        BasicSoundsManager.Instance.playSound(BasicSoundType.ButtonSound);
        Application.OpenURL(AdNetwork.moreAppsLink());
    }

    public void rateUSClicked()
    {
        BasicSoundsManager.Instance.playSound(BasicSoundType.ButtonSound);
        Application.OpenURL(AdNetwork.rateUsLink());
    }

    public void PrivacyClicked()
    {
        BasicSoundsManager.Instance.playSound(BasicSoundType.ButtonSound);
        Application.OpenURL("http://studio.example/privacy.html");
    }

    public void playButtonClicked()
    {
        BasicSoundsManager.Instance.playSound(BasicSoundType.ButtonSound);
        loadingImage.SetActive(true);


        AdNetwork.Chartboost_Interstitial_Show();

        SceneManager.LoadScene(PrefsConstants.LEVEL_SELECTION_SCENE_NAME);
    }

    public void claimBonus()
    {
        // Storing 1 here keeps Start from opening the dialog again.
        PlayerPrefs.SetInt(PrefsConstants.FIRST_TIME_BONUS_CLAIM, 1);
        claimDialog.SetActive(false);
        // Only coinsAnimText is switched on here; this method stores no coin count.
        coinsAnimText.SetActive(true);
    }
}
