// Stand-in of the Unity engine's services and plain components (Debug, PlayerPrefs, Application,
// Screen, Input, Camera, Animator, AudioSource, CanvasGroup, inspector attributes, AndroidJavaClass):
// nothing is drawn or heard, and values live as long as the process.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value) { ints[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int value) ? value : defaultValue; }
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static void DeleteKey(string key) { ints.Remove(key); }
        public static void DeleteAll() { ints.Clear(); }
        public static void Save() { }
    }

    public static class Application
    {
        /// <summary>Not Unity's: the last URL OpenURL was given, for the host to read.</summary>
        public static string lastOpenedURL { get; internal set; }

        public static string loadedLevelName
        {
            get { return Host.activeScene; }
        }

        public static void LoadLevel(string name) { Host.RequestLoad(name); }
        public static void LoadLevelAsync(string name) { Host.RequestLoad(name); }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
            lastOpenedURL = url;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>Set by the host through Host.Press, Host.Release and Host.PressKey.</summary>
    public static class Input
    {
        internal static bool mouseDown;
        internal static bool mouseHeld;
        internal static string keyDown;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetKeyDown(string name) { return name == keyDown; }
    }

    /// <summary>Screen and world points are the same here.</summary>
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    /// <summary>No animation runs: the parameters and the state played last are kept to be read.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>Not Unity's: the state Play was given last, null after Rebind.</summary>
        public string playedState { get; private set; }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public void Play(string stateName) { playedState = stateName; }

        public void Rebind()
        {
            bools.Clear();
            playedState = null;
        }
    }

    /// <summary>Plays from Play until Stop; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// A Java class is a stand-in class in stubs/ with the same full name, in the assembly named after
    /// its package (as a class lies in its package). A missing class throws, as on a device.
    /// </summary>
    public class AndroidJavaClass
    {
        private readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = Type.GetType(className + ", " + className.Substring(0, className.LastIndexOf('.')), false);
            if (type == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        private object Invoke(string methodName, object[] args)
        {
            MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
            if (method == null)
            {
                throw new Exception("java.lang.NoSuchMethodError: " + methodName);
            }
            try
            {
                return method.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
