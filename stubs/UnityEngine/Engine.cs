// Stand-in for the rest of the Unity engine (UnityEngine) that the scripts use: saved settings,
// logging, math types, inspector attributes, audio, the animator and resources.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        /// <summary>
        /// Save does nothing here, and the values are lost when the run ends, unlike Unity, which
        /// writes them to the device's storage.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address here, unlike Unity, which hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    // Named by GameController's using alias; nothing in the scripts draws a random number.
    public static class Random { }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    // A rotation kept as its euler angles: the scripts only set and compare rotations.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public abstract class PropertyAttribute : Attribute { }
    public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : PropertyAttribute { }
    public class MultilineAttribute : PropertyAttribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }
    public class Collider : Component { }
    public class ScriptableObject : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// isPlaying stays true until Stop is called, unlike Unity, where it turns false by itself
        /// when a clip that does not loop has finished.
        /// </summary>
        public bool isPlaying { get; private set; }
        // The speakers: each clip that starts playing is logged.
        public void Play()
        {
            if (clip) Debug.Log("Sound: " + clip.name);
            isPlaying = true;
        }
        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class RuntimeAnimatorController : Object
    {
        internal readonly List<(string name, StateMachineBehaviour behaviour)> states = new List<(string, StateMachineBehaviour)>();

        // Stand-in only: a state entered while the bool parameter of its name is true, with its
        // behaviour, if any.
        public void AddState(string name, StateMachineBehaviour behaviour = null) { states.Add((name, behaviour)); }

        // Stand-in only: the states' names.
        public IEnumerable<string> stateNames { get { return states.Select(s => s.name); } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, bool> parameters = new Dictionary<int, bool>();
        readonly HashSet<int> currentStates = new HashSet<int>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return parameters.TryGetValue(id, out bool v) && v; }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        /// <summary>
        /// A trigger stays set until something sets its parameter false, unlike Unity, which resets
        /// a trigger once a transition uses it.
        /// </summary>
        public void SetTrigger(int id) { parameters[id] = true; }

        // Enters each state of the controller whose condition has turned true.
        void Update()
        {
            if (runtimeAnimatorController == null) return;
            for (int i = 0; i < runtimeAnimatorController.states.Count; i++)
            {
                var state = runtimeAnimatorController.states[i];
                if (!GetBool(state.name)) currentStates.Remove(i);
                else if (currentStates.Add(i) && state.behaviour) state.behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
        }
    }

    public static class Resources
    {
        // Loads a placeholder asset shipped under src/Resources (embedded in the assembly).
        public static Object Load(string path)
        {
            string resource = typeof(Resources).Assembly.GetManifestResourceNames()
                .FirstOrDefault(n => n.StartsWith("Resources/" + path + "."));
            // Only a controller asset is found here and anything else gives null, unlike Unity,
            // which loads an asset of any type under a Resources folder.
            if (resource != null && resource.EndsWith(".controller")) return new RuntimeAnimatorController { name = path };
            return null;
        }
    }
}
