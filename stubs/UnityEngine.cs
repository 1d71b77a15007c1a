// Stand-in for the Unity engine, which no registry serves: only the members the scripts call, and the
// engine's part that a host needs (building and loading a scene, DontDestroyOnLoad, calling Start once,
// delivering a click). Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static implicit operator bool(Object o) => o != null;

        // The target's GameObject survives the next LoadScene.
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component { }

    public class GameObject : Object
    {
        // The objects of the loaded scene and those kept from earlier ones, in the order they were made.
        public static readonly List<GameObject> all = new List<GameObject>();
        public string name;
        public GameObject parent;
        internal bool kept;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            all.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public static GameObject Find(string name) => all.Find(o => o.name == name && o.activeInHierarchy);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public IEnumerable<Component> GetComponents() => components;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class HideInInspectorAttribute : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public override string ToString() => $"({x}, {y})";
    }

    public class RectTransform : Component
    {
        public Vector2 offsetMin, sizeDelta;
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // min included, max left out
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The seconds are ignored here; in Unity the coroutine waits that long before going on.
        /// </summary>
        public WaitForSeconds(float seconds) { }
    }

    public class CanvasRenderer
    {
        float alpha = 1;
        public void SetAlpha(float value) => alpha = value;
        public float GetAlpha() => alpha;
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action listener) => listeners += listener;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class RawImage : Component
    {
        public CanvasRenderer canvasRenderer = new CanvasRenderer();

        // The fade has no frames to run in: the alpha takes its target at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => canvasRenderer.SetAlpha(alpha);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // What each scene holds: the host registers a builder for each scene's name.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string activeScene { get; private set; }

        public static void LoadScene(string name)
        {
            GameObject.all.RemoveAll(o => !o.kept);
            int first = GameObject.all.Count;
            scenes[name]();
            activeScene = name;
            // Start is called here even on hidden objects, and Awake and OnEnable never are; Unity
            // calls Awake first and holds Start until an object is active.
            foreach (var component in GameObject.all.Skip(first).SelectMany(o => o.GetComponents()).ToList())
            {
                var start = component.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A Start that is a coroutine runs through to its end: there is no frame to wait for.
                if (start?.Invoke(component, null) is IEnumerator routine)
                    while (routine.MoveNext()) { }
            }
        }
    }
}
