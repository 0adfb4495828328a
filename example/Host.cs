// The start: does the engine's part for the game's scripts. It registers the scenes, loads the
// main menu and then takes one command a line from standard input (see README).
using System;
using System.Globalization;
using System.Linq;
using MalbersAnimations;
using MalbersAnimations.HAP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Thirty of these steps make one second of game time.
/// </summary>
public static class Host
{
    public const float FrameTime = 1f / 30;

    // The animal the player rides, null on foot.
    public static Animal ridden;

    /// <summary>
    /// The scenes are registered before the first load so that the menu's name has a builder. The
    /// loop ends when standard input ends and ReadLine returns null.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Load(PrefsConstants.MAIN_MENU_SCENE_NAME);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A blank line gets no echo and no frame, so it doesn't advance the game.
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            Run(line);
            Print();
        }
    }

    /// <summary>
    /// The one step lets the new scene's objects start before anything is printed or clicked.
    /// </summary>
    public static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        EngineLoop.Step(FrameTime);
    }

    // One command, then one frame.
    public static void Run(string line)
    {
        line = line.Trim();
        // The line is split at most once, so the rest of it, spaces included, stays whole as the
        // argument: "enter Hunt Zone" gives "enter" and "Hunt Zone".
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Seconds are rounded to frames, so "wait 2" gives 60. The loop runs one step
                    // fewer than that because Run's closing step makes the last one, which makes
                    // exactly 60 steps. "wait 0" or a negative time still takes that single
                    // closing step.
                    int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameTime);
                    for (int i = 1; i < frames; i++) EngineLoop.Step(FrameTime);
                    break;
                case "enter":
                case "exit":
                    GameObject zone = Find(arg);
                    // The zone's trigger gets the collider of whatever Rider returns, so entering
                    // while mounted reports the animal and not the player.
                    if (zone) EngineLoop.Trigger(zone, Rider().GetComponent<Collider>(), words[0] == "enter");
                    else Console.WriteLine("Nothing named " + arg + " here");
                    break;
                case "mount":
                    Mount();
                    break;
                case "dismount":
                    Dismount();
                    break;
                case "kill":
                    // The enum name is matched regardless of case, so "kill deer" parses. An
                    // unknown name throws ArgumentException, which is reported below.
                    if (Playing()) GameController.Instance.animalDied(Enum.Parse<AnimalTypeEnum>(arg, true));
                    break;
                case "act":
                    if (Playing()) GameController.Instance.actionPerformed(Enum.Parse<ActionsType>(arg, true));
                    break;
                case "hurt":
                    // The damage goes to the ridden animal if there is one, and otherwise to the
                    // player's health.
                    if (Playing()) ((IMDamagable)ridden ?? PlayerHealthManager.Instance).getDamaged(new DamageValues(float.Parse(arg, CultureInfo.InvariantCulture)));
                    break;
                default:
                    // The whole line, not just its first word, is used as the control's name, so a
                    // name with a space such as "selectLevel 0" can be clicked.
                    Click(line);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException)
        {
            // Bad numbers (FormatException) and unknown enum names (ArgumentException) are
            // reported and the command is dropped. Any other exception propagates out of Main.
            Console.WriteLine("Can't read '" + line + "': " + e.Message);
        }
        // A frame runs after every command, even a failed one, so each input line costs at least
        // one step.
        EngineLoop.Step(FrameTime);
    }

    /// <summary>
    /// This uses Unity's object test, so a destroyed controller counts as absent.
    /// </summary>
    static bool Playing()
    {
        if (GameController.Instance) return true;
        Console.WriteLine("No level is being played");
        return false;
    }

    // The ridden animal, or the player on foot.
    static Component Rider()
    {
        return ridden ? ridden : PlayerHealthManager.Instance;
    }

    // What the rider asset does when the player gets on the level's animal.
    static void Mount()
    {
        // The mount is looked up first and the checks follow. No level being played, already
        // riding, or no Mountable in the scene all end with the same message.
        Mountable mount = UnityEngine.Object.FindObjectOfType<Mountable>();
        if (!Playing() || ridden || !mount)
        {
            Console.WriteLine("Nothing to mount");
            return;
        }
        // The field is set before the event is raised, because the mounted listeners take its
        // Mountable and pass the animal to the health, input and destination managers.
        ridden = mount.GetComponent<Animal>();
        // Scenes.Mount creates this input disabled, so it only runs while the animal is ridden.
        ridden.GetComponent<MalbersInput>().enabled = true;
        CommonEventManager.Instance.invokeOnMounted();
    }

    static void Dismount()
    {
        if (!ridden)
        {
            Console.WriteLine("Not riding");
            return;
        }
        // The event fires while the field still holds the animal, because the dismount listener
        // reads its Mountable. The field is cleared only after that.
        ridden.GetComponent<MalbersInput>().enabled = false;
        CommonEventManager.Instance.invokeOnDisMounted();
        ridden = null;
    }

    public static GameObject Find(string name)
    {
        // The first match in SceneObjects order wins, and inactive objects with the same name are
        // passed over.
        return EngineLoop.SceneObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    // Active and not put aside: no RectTransform on its way up is 1000 or more from the centre.
    static bool Shown(GameObject g)
    {
        // The walk goes from the object up to the root, so one distant parent hides all its
        // children. PurchaseDialog sits at (-1000, 0), a length of exactly 1000, so it is hidden
        // together with its text and button.
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            if (t is RectTransform r && Math.Sqrt(r.anchoredPosition.x * r.anchoredPosition.x + r.anchoredPosition.y * r.anchoredPosition.y) >= 1000) return false;
        }
        return g.activeInHierarchy;
    }

    static bool Usable(GameObject g)
    {
        Selectable control = g.GetComponent<Selectable>();
        // Shown is checked first. The control must then exist, be enabled and be interactable, so
        // a disabled Button with the right name is not clicked.
        return Shown(g) && control && control.enabled && control.interactable;
    }

    // A press: the event system selects the control, its pointer-down triggers run, then the click.
    public static void Click(string name)
    {
        // When several objects share a name, such as the shop's Cancel buttons, the first usable
        // one wins. That is the one in the panel that is shown.
        GameObject control = EngineLoop.SceneObjects.FirstOrDefault(g => g.name == name && Usable(g));
        if (!control)
        {
            Console.WriteLine("No usable button or toggle named " + name);
            return;
        }
        EventSystem.current.SetSelectedGameObject(control);
        foreach (EventTrigger trigger in control.GetComponents<EventTrigger>())
        {
            // The entries are copied first, so a callback that changes the trigger list can't
            // break the enumeration.
            foreach (EventTrigger.Entry entry in trigger.triggers.ToArray())
            {
                if (entry.eventID == EventTriggerType.PointerDown) entry.callback.Invoke(new BaseEventData(EventSystem.current));
            }
        }
        // Usable guarantees a Selectable. Anything that is not a Button is handled as a Toggle,
        // and setting its isOn raises the toggle's onValueChanged listeners.
        if (control.GetComponent<Button>() is Button button) button.onClick.Invoke();
        else control.GetComponent<Toggle>().isOn = !control.GetComponent<Toggle>().isOn;
    }

    public static void Print()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
        // The shown set is computed once and reused for the buttons line, so both parts of the
        // print agree.
        var active = EngineLoop.SceneObjects.Where(Shown).ToArray();
        foreach (GameObject g in active)
        {
            Text text = g.GetComponent<Text>();
            // Line breaks print as " / " so that each object stays on one line.
            if (text && text.enabled) Console.WriteLine("  " + g.name + ": " + text.text.Replace("\n", " / "));
            Image image = g.GetComponent<Image>();
            if (image && image.enabled && image.overrideSprite) Console.WriteLine("  " + g.name + ": [" + image.overrideSprite.name + "]");
            // A shrunk object prints its x scale as a percentage: 0.5 prints "50%".
            if (g.transform.localScale.x < 1) Console.WriteLine("  " + g.name + ": " + Math.Round(g.transform.localScale.x * 100) + "%");
            Animator animator = g.GetComponent<Animator>();
            RuntimeAnimatorController controller = animator ? animator.runtimeAnimatorController : null;
            // This prints the controller's name, then each state name whose bool of the same name
            // is true, for example "<HelpPanel isOpen>".
            if (controller) Console.WriteLine("  " + g.name + ": <" + string.Join(" ", controller.stateNames.Where(animator.GetBool).Prepend(controller.name)) + ">");
        }
        // This prints only when one of the two values differs from 1: a time scale of 0 prints
        // "time x0, volume 1".
        if (Time.timeScale != 1 || AudioListener.volume != 1) Console.WriteLine("  time x" + Number(Time.timeScale) + ", volume " + Number(AudioListener.volume));
        if (RenderSettings.skybox) Console.WriteLine("  sky: " + RenderSettings.skybox.name);
        if (ridden)
        {
            // Each input flag that is on adds its name after the speed.
            string inputs = (ridden.Jump ? ", Jump" : "") + (ridden.Attack1 ? ", Attack1" : "") + (ridden.Action ? ", Action" : "");
            if (ridden.GetComponent<MalbersInput>().CameraBaseInput) inputs += ", camera input";
            Console.WriteLine("  riding " + ridden.animalType + ": " + ridden.AnimalCurrentSpeed + inputs);
        }
        // Usable objects are listed in scene order, toggles with their on or off state and buttons
        // by name alone.
        Console.WriteLine("  buttons: " + string.Join(", ", active.Where(Usable).Select(g => g.GetComponent<Toggle>() is Toggle t ? g.name + (t.isOn ? " [on]" : " [off]") : g.name)));
    }

    /// <summary>
    /// The invariant culture keeps the decimal point a dot on any locale, so 0.5 prints "0.5".
    /// </summary>
    static string Number(float value) { return value.ToString(CultureInfo.InvariantCulture); }
}
