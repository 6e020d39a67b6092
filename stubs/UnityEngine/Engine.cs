// Stand-in for the Unity engine: the host's frame loop and the engine's static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's part: what Unity does each frame, run by whoever hosts the scripts.</summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frameCount;

        /// <summary>Awake, then Start, then Update on every live behaviour, then the coroutines whose wait is over.</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = components.FindAll(c => c is MonoBehaviour && c.gameObject.activeSelf).ConvertAll(c => (MonoBehaviour)c);
            foreach (var behaviour in behaviours)
                if (!behaviour.awoken) { behaviour.awoken = true; Call(behaviour, "Awake"); }
            foreach (var behaviour in behaviours)
                if (behaviour.enabled && !behaviour.started) { behaviour.started = true; Call(behaviour, "Start"); }
            foreach (var behaviour in behaviours)
                if (behaviour.enabled && behaviour.started && behaviour.gameObject.activeSelf) Call(behaviour, "Update");
            // Coroutines keep running after their owner's object is deactivated; Unity stops them.
            foreach (var routine in routines.ToArray())
                if (routine.frame < frameCount && Time.time >= routine.resumeAt) Step(routine);
            Input.EndFrame();
        }

        /// <summary>Forgets every object and puts the engine's statics back to their start.</summary>
        public static void Reset()
        {
            objects.Clear();
            components.Clear();
            routines.Clear();
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Time.time = 0;
            Input.Reset();
            Screen.width = 800;
            Screen.height = 480;
            Application.loadedLevel = 0;
            Application.levelToLoad = null;
            Application.platform = RuntimePlatform.OSXEditor;
            PlayerPrefs.values.Clear();
            AndroidJavaObject.calls.Clear();
        }

        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext()) return;
            routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routine.frame = frameCount;
            routines.Add(routine);
        }

        /// <summary>Calls a method of that name, whatever its access, converting the argument to its parameter's type.</summary>
        internal static object Call(object target, string name, object value = null)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (method == null) continue;
                ParameterInfo[] parameters = method.GetParameters();
                object[] args = parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) };
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            return null;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        internal static double time;
        public static float timeSinceLevelLoad => (float)time;
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Set by the host before a frame; presses and releases last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool leftButtonHeld;
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static KeyCode releasedKey;
        static bool wasHeld;

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// Only button 0 is tracked; Unity also reports the other buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && leftButtonHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && leftButtonHeld && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !leftButtonHeld && wasHeld;
        public static bool GetKeyUp(KeyCode key) => releasedKey == key;

        internal static void EndFrame()
        {
            wasHeld = leftButtonHeld;
            releasedKey = KeyCode.None;
        }

        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            leftButtonHeld = wasHeld = false;
            touches = new Touch[0];
            acceleration = Vector3.zero;
            releasedKey = KeyCode.None;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480 and writable here; Unity's width and height are read-only and report
        /// the real screen.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public static class Application
    {
        public static int loadedLevel;
        public static RuntimePlatform platform;
        /// <summary>The scene last asked for; there are no scenes to load here.</summary>
        public static string levelToLoad;

        public static void LoadLevel(int index) => LoadLevel(index.ToString());

        /// <summary>
        /// Only records and logs the name; Unity replaces the scene, by build index for the int
        /// overload.
        /// </summary>
        public static void LoadLevel(string name)
        {
            levelToLoad = name;
            Debug.Log("LoadLevel " + name);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Holds ints in memory only; Unity keeps PlayerPrefs on disk between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing here; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    /// <summary>
    /// Load returns a new Texture2D named after the path whatever the type; Unity returns null for
    /// a missing asset.
    /// </summary>
    public static class Resources
    {
        /// <summary>Missing art is a blank placeholder.</summary>
        public static Object Load(string path, Type type) => new Texture2D { name = path };
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Escape = 27 }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }
}
