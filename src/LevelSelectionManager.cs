/*
 * Runs the level selection screen: it collects the active level entries under a parent, saves
 * their count and locks the levels past the saved unlocked count. Picking a level stores its
 * index, shows a loading image and, after a short delay and an interstitial ad, loads either the
 * horse or the weapon selection scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionManager : MonoBehaviour
{
    public enum AnimalInCurrentLevel
    {
        Other_Animal,
        Horse,
    }

    public GameObject levelParent;
    public GameObject[] LevelsArray;
    public GameObject loadingImage;
    private int selectedLevel;
    // Use this for initialization
    void Start()
    {

        // Inactive children are skipped, so indices and the stored total count only the active
        // levels.
        LevelsArray = UtilityFunctions.GetAllChildren(levelParent);
        PlayerPrefs.SetInt(PrefsConstants.TOTAL_LEVELS, LevelsArray.Length);
        unlockLevels();

    }

    void unlockLevels()
    {
        // With the default of 1, only index 0 is open: for every index at or above the count,
        // child 1 is shown and child 0's Button is disabled.
        int unLockLevelCount = PlayerPrefs.GetInt(PrefsConstants.UNLOCKED_LEVELS_COUNT, 1);
        for (int i = 0; i < LevelsArray.Length; i++)
        {
            LevelsArray[i].transform.GetChild(1).gameObject.SetActive(i >= unLockLevelCount);
            LevelsArray[i].transform.GetChild(0).GetComponent<Button>().interactable = i < unLockLevelCount;
        }
    }

    public void selectLevel(int selectedLevel)
    {
        BasicSoundsManager.Instance.playSound(BasicSoundType.ButtonSound);
        this.selectedLevel = selectedLevel;
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, selectedLevel);  //current selected level

        loadingImage.SetActive(true);
        StartCoroutine(delay());
    }

    IEnumerator delay()
    {
        yield return new WaitForSeconds(0.4f);

        AdNetwork.Show_Interstitials_Iron_nd_AdMob();
        // A level object with no LevelAnimal, or set to any other animal, goes to weapon
        // selection.
        LevelAnimal levelAnimal = LevelsArray[selectedLevel].GetComponent<LevelAnimal>();
        if (levelAnimal != null && levelAnimal.animalInCurrentLevel == LevelAnimal.AnimalInCurrentLevel.Horse)
        {
            SceneManager.LoadScene(PrefsConstants.HORSE_SELECTION_SCENE_NAME);
        }
        else
        {
            SceneManager.LoadScene(PrefsConstants.WEAPON_SELECTION_SCENE_NAME);
        }
    }
    public void backToMainMenu()
    {
        BasicSoundsManager.Instance.playButtonSound();
        loadingImage.SetActive(true);
        SceneManager.LoadScene(PrefsConstants.MAIN_MENU_SCENE_NAME);
    }
}
