// Stand-in for the Unity engine: time, input, application, saved prefs, sound, textures and the rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        static double real;
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        public static float time { get { return (float)timeD; } }
        /// <summary>
        /// deltaTime is always 0.02 times timeScale, and the unscaled and real-time values also
        /// advance 0.02 per frame rather than following the wall clock as in Unity.
        /// </summary>
        public static float deltaTime { get { return Engine.Step * timeScale; } }
        public static float fixedDeltaTime { get { return Engine.Step; } }
        public static float unscaledDeltaTime { get { return Engine.Step; } }
        public static float realtimeSinceStartup { get { return (float)real; } }

        internal static void Advance()
        {
            frameCount++;
            timeD += deltaTime;
            real += Engine.Step;
        }

        internal static void Reset()
        {
            timeD = real = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void SetKey(KeyCode key, bool isHeld) { SetButton("key:" + key, isHeld); }
        public static void SetButton(string name, bool isHeld)
        {
            if (isHeld && held.Add(name)) down.Add(name);
            if (!isHeld && held.Remove(name)) up.Add(name);
        }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        /// <summary>
        /// Keys and buttons change only through SetKey and SetButton, and a name that was never set
        /// simply reads as not pressed; in Unity, an undefined button or axis name throws.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return down.Contains("key:" + key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains("key:" + key); }
        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonDown(string name) { return down.Contains(name); }
        public static bool GetButtonUp(string name) { return up.Contains(name); }
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }

        internal static void ClearEdges() { down.Clear(); up.Clear(); }
        internal static void Reset() { ClearEdges(); held.Clear(); axes.Clear(); }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static bool quitRequested;
        public static bool isEditor { get { return false; } }
        public static bool isWebPlayer { get { return false; } }
        /// <summary>
        /// The platform is always Android and isEditor is always false here.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static void Quit()
        {
            if (quitRequested) return;
            Console.WriteLine("[app] quit");
            quitRequested = true;
            Engine.Quit();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    public static class Handheld
    {
        static AndroidActivityIndicatorStyle style;
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle s) { style = s; }
        public static void StartActivityIndicator() { Console.WriteLine("[phone] activity indicator (" + style + ")"); }
    }

    // Kept in a file, as on a phone; PREFS_FILE names it.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> loaded;

        static Dictionary<string, string> Data
        {
            get
            {
                if (loaded == null)
                {
                    loaded = new Dictionary<string, string>();
                    if (File.Exists(Path))
                        foreach (var line in File.ReadAllLines(Path).Where(l => l.Contains('\t')))
                            loaded[line.Substring(0, line.IndexOf('\t'))] = line.Substring(line.IndexOf('\t') + 1);
                }
                return loaded;
            }
        }

        static string Path
        {
            get { return Environment.GetEnvironmentVariable("PREFS_FILE") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"); }
        }

        static void Set(string key, string value)
        {
            Data[key] = value;
            // Every set rewrites the whole file at once, whereas Unity writes PlayerPrefs on Save
            // or when the application quits.
            File.WriteAllLines(Path, Data.Select(p => p.Key + "\t" + p.Value));
        }

        static string Get(string key) { string v; return Data.TryGetValue(key, out v) ? v : null; }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(Get(key), out v) ? v : defaultValue; }
        public static void DeleteAll()
        {
            Data.Clear();
            File.Delete(Path);
        }
    }

    public class AudioClip : Object { }

    // The speaker: a played clip prints its name.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Console.WriteLine((loop ? "♫ music " : "♪ ") + clip.name);
            // A clip that does not loop reports isPlaying as false straight after Play, whereas
            // Unity reports true while the clip sounds.
            isPlaying = loop;
        }

        public void Stop()
        {
            if (isPlaying) Console.WriteLine("♫ music stops: " + clip.name);
            isPlaying = false;
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    // A file path (or file:// URL) or a loopback http URL.
    public class WWW
    {
        readonly Task<byte[]> task;
        public WWW(string url)
        {
            // Only file paths and loopback http addresses are fetched here, and the texture has no
            // pixels, whatever bytes were read.
            if (url.StartsWith("http://127.0.0.1") || url.StartsWith("http://localhost"))
                task = new HttpClient().GetByteArrayAsync(url);
            else
                task = Task.Run(() => File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url));
        }
        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return task.IsFaulted ? task.Exception.InnerException.Message : null; } }
        public Texture2D texture { get { return error == null ? new Texture2D { name = "texture" } : null; } }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
    }
}
