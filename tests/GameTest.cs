using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts keep static singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh run: nothing saved, normal time, the scenes the host builds.
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();

    static GameTest() { Scenes.Register(); }

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        AdNetwork._is_AlternateAd_pause = false;
    }

    protected static void Load(string scene) { Host.Load(scene); }
    protected static void Do(params string[] commands) { foreach (string c in commands) Host.Run(c); }
    protected static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    // A level of GamePlay, with its objective screen still up (the timer paused).
    protected static void Play(int level)
    {
        PlayerPrefs.SetInt(PrefsConstants.SELECTED_LEVEL, level);
        Load(PrefsConstants.GAME_PLAY_SCENE_NAME);
    }

    // A level of GamePlay past its objective screen.
    protected static void StartPlay(int level)
    {
        Play(level);
        Do("showObjectiveScreenOKButton", "ObjectiveOkButtonPressed");
    }

    protected static LevelInfo Level { get { return GameController.Instance.selectedLevelInfo; } }

    // Any object of the scene by name, shown or not.
    protected static GameObject Obj(string name) { return EngineLoop.SceneObjects.First(g => g.name == name); }
    protected static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
    protected static bool Shown(string name) { return EngineLoop.SceneObjects.Any(g => g.name == name && g.activeInHierarchy); }
    protected static string TextOf(string name) { return Obj(name).GetComponent<Text>().text; }

    protected static bool Usable(string name)
    {
        return EngineLoop.SceneObjects.Any(g => g.name == name && g.activeInHierarchy && g.GetComponent<Selectable>().interactable);
    }
}
