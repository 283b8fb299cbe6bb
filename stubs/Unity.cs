// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI): Unity does not run here.
// It holds the members that the menu calls and runs what the engine runs for them: Awake, OnEnable and
// OnDisable as objects become active or not, OnDestroy, Start (also as a coroutine), Update every frame,
// and SendMessage. Engine, which is not Unity's, starts the scene and runs its frames, as the player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public enum SendMessageOptions
    {
        DontRequireReceiver
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
            new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Object
    {
        // Finds the components of type T on the objects that are active in the hierarchy.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToArray();

        // Destroys a game object with its children at once, where Unity waits for the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only a GameObject can be destroyed here: passing a component throws
            // InvalidCastException, where Unity destroys just that component.
            GameObject gameObject = (GameObject)obj;
            if (Engine.running && gameObject.activeInHierarchy) Engine.Activate(gameObject, false);
            Engine.Destroy(gameObject);
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public string name;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && parentActive;
        public bool active { get => activeSelf; set => SetActive(value); }
        public Transform transform => (Transform)components[0];
        private bool parentActive => transform.parent == null || transform.parent.gameObject.activeInHierarchy;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (Engine.running && parentActive) Engine.Activate(this, value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (Engine.running && activeInHierarchy && component is MonoBehaviour behaviour) Engine.Enable(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName);

        // Calls the named method, public or not, on each behaviour of this object that has it.
        public void SendMessage(string methodName, object value = null)
        {
            // A missing receiver passes silently here, where Unity's default RequireReceiver logs
            // an error.
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) Engine.Call(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // The parent's position is simply added, ignoring its rotation and scale, unlike
            // Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            // Angles add per axis here, where Unity composes the rotations.
            get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
            set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent)
        {
            // The old parent keeps this child in its list, localPosition stays unchanged and a
            // null parent throws; Unity moves the child, by default keeps its world position, and
            // accepts null.
            this.parent = parent;
            parent.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
    }

    // There is no sound device here: Play only marks the source as playing.
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Sprite : Object
    {
    }

    // Keeps its values for the next run in a plain text file in the working directory, one key=value a line.
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                foreach (string line in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0])
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0) values[line.Substring(0, equals).Trim()] = int.Parse(line.Substring(equals + 1));
                }
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // No scenes exist here: a scene that loads is printed and recorded.
    public static class Application
    {
        public static event Action quitting;

        public static string loadedLevelName { get; private set; }

        public static void OpenURL(string url) => Console.WriteLine("Opened " + url);
        public static void Quit() => quitting?.Invoke();
        public static AsyncOperation LoadLevelAsync(string name) => new AsyncOperation(name);

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Console.WriteLine("Loaded scene " + name);
        }
    }

    // A scene load that is ready over the three frames after it starts, its progress going up to 0.9 as Unity
    // reports it. The scene then loads on the first frame that its activation is allowed.
    public class AsyncOperation
    {
        private readonly int startFrame = Time.frameCount;
        private readonly string sceneName;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
            Engine.loads.Add(this);
        }

        public float progress => Math.Min(0.9f, (Time.frameCount - startFrame) * 0.3f);
        public bool allowSceneActivation { get; set; } = true;

        internal void Update()
        {
            if (!allowSceneActivation || progress < 0.9f) return;
            Engine.loads.Remove(this);
            Application.LoadLevel(sceneName);
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// Engine.Frame sets this as given, unscaled by timeScale, unlike Unity, which scales it.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    // Not Unity's: the start and frame loop of the one scene, which the Unity player runs.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static bool running;

        // Drops the scene, so that a new one can be built.
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            loads.Clear();
            running = false;
        }

        // Wakes and enables the behaviours of the objects that are active, as loading the scene does.
        public static void Start()
        {
            running = true;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && o.activeSelf).ToArray()) Activate(root, true);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            foreach (AsyncOperation load in loads.ToArray()) load.Update();
            MonoBehaviour[] behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                if (Call(behaviour, "Start") is IEnumerator routine) Resume(routine);
            }
            foreach (MonoBehaviour behaviour in behaviours) Call(behaviour, "Update");
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                coroutines.Remove(routine);
                Resume(routine);
            }
        }

        // Runs a coroutine on to its next yield.
        private static void Resume(IEnumerator routine)
        {
            // Every yield waits one frame, whatever it yields, unlike Unity, which honours
            // WaitForSeconds and the like.
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        internal static void Activate(GameObject gameObject, bool active)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>())
            {
                if (active) Enable(behaviour);
                else Call(behaviour, "OnDisable");
            }
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                GameObject child = gameObject.transform.GetChild(i).gameObject;
                if (child.activeSelf) Activate(child, active);
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponents<MonoBehaviour>().Where(b => b.awoken)) Call(behaviour, "OnDestroy");
            for (int i = 0; i < gameObject.transform.childCount; i++) Destroy(gameObject.transform.GetChild(i).gameObject);
            objects.Remove(gameObject);
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            Call(behaviour, "OnEnable");
        }

        internal static object Call(MonoBehaviour behaviour, string methodName, object value = null)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public float fillAmount { get; set; } = 1;
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}
