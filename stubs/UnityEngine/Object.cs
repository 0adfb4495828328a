// Stand-in for the Unity engine (UnityEngine): objects, components, the hierarchy and the
// life-cycle calls that the engine makes. Only what the game's scripts, the host and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null and tests false, as in the engine.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>
        /// Destroy takes effect at once here, with OnDisable and OnDestroy called inside it, unlike
        /// Unity, which delays the destruction until after the current Update loop, so the object
        /// still tests true for the rest of that frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj) obj.DestroyNow();
        }

        internal virtual void DestroyNow() { destroyed = true; }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        // Components on active objects, in the order their objects were made.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.objects.Where(g => g && g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineLoop.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool CompareTag(string value) { return tag == value; }

        public void SetActive(bool value)
        {
            if (value != active) ChangeHierarchy(this, () => active = value);
        }

        // Runs a change of active state or parent and calls OnEnable / OnDisable (and a first
        // Awake) on each object whose active-in-hierarchy state it changed.
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            var subtree = new List<GameObject>();
            Collect(root, subtree);
            var before = subtree.Select(g => g.activeInHierarchy).ToArray();
            change();
            for (int i = 0; i < subtree.Count; i++)
            {
                bool now = subtree[i].activeInHierarchy;
                if (now == before[i]) continue;
                foreach (var c in subtree[i].components.ToArray())
                {
                    if (now) EngineLoop.Wake(c);
                    else if (c is Behaviour b && b.enabled && c.awoken) EngineLoop.Call(c, "OnDisable");
                }
            }
        }

        static void Collect(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform child in g.transform) Collect(child.gameObject, list);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.type) == null) AddComponent(required.type);
            }
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (component is Transform replacement)
            {
                // A RectTransform takes the place of the plain Transform.
                replacement.TakeOver(transform);
                components[components.IndexOf(transform)] = replacement;
                transform = replacement;
                return replacement;
            }
            components.Add(component);
            Serialization.Fill(component);
            if (activeInHierarchy) EngineLoop.Wake(component);
            return component;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return components.Where(c => c).OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.Where(c => c).OfType<T>().ToArray(); }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any string is taken as a tag here, and one that no active object carries gives null,
            // unlike Unity, which throws for a tag not defined in the project.
            return EngineLoop.objects.FirstOrDefault(g => g && g.activeInHierarchy && g.tag == tag);
        }

        internal override void DestroyNow()
        {
            foreach (Transform child in transform.Cast<Transform>().ToArray()) child.gameObject.DestroyNow();
            foreach (var c in components.ToArray()) c.DestroyNow();
            transform.parent?.children.Remove(transform);
            destroyed = true;
            EngineLoop.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string value) { return gameObject.CompareTag(value); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (awoken && gameObject.activeInHierarchy && this is Behaviour b && b.enabled) EngineLoop.Call(this, "OnDisable");
            if (awoken) EngineLoop.Call(this, "OnDestroy");
            destroyed = true;
            if (!(this is Transform)) gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) EngineLoop.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Calls the named method of this script after delay seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            EngineLoop.Schedule(this, time, () => EngineLoop.Call(this, methodName));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            EngineLoop.Advance(this, routine);
            return new Coroutine();
        }
    }

    public class Coroutine { }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// position and rotation are plain fields that do not follow the parent: moving a parent
        /// leaves its children where they are, and SetParent changes neither, unlike Unity, where a
        /// child's world position and rotation move with its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = Vector3.one;

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            if (ReferenceEquals(newParent, parentTransform)) return;
            GameObject.ChangeHierarchy(gameObject, () =>
            {
                parentTransform?.children.Remove(this);
                parentTransform = newParent;
                newParent?.children.Add(this);
            });
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }

        internal void TakeOver(Transform old)
        {
            position = old.position; rotation = old.rotation; localScale = old.localScale;
            parentTransform = old.parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (var child in children) child.parentTransform = this;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        // Corners of the rect around a centred pivot: bottom-left, top-left, top-right, bottom-right.
        public void GetLocalCorners(Vector3[] corners)
        {
            float x = sizeDelta.x / 2, y = sizeDelta.y / 2;
            corners[0] = new Vector3(-x, -y, 0);
            corners[1] = new Vector3(-x, y, 0);
            corners[2] = new Vector3(x, y, 0);
            corners[3] = new Vector3(x, -y, 0);
        }
    }

    // What the engine's serializer gives a new component: no null string, array, list, event or
    // serializable class in a field the inspector shows.
    static class Serialization
    {
        internal static void Fill(object target, int depth = 0)
        {
            if (depth > 4) return;
            for (var type = target.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) || field.GetValue(target) != null) continue;
                    if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
                    Type t = field.FieldType;
                    object value = null;
                    if (t == typeof(string)) value = "";
                    else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                    else if (typeof(Events.UnityEventBase).IsAssignableFrom(t) || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) value = Activator.CreateInstance(t);
                    else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false))
                    {
                        value = Activator.CreateInstance(t);
                        Fill(value, depth + 1);
                    }
                    if (value != null) field.SetValue(target, value);
                }
            }
        }
    }
}
