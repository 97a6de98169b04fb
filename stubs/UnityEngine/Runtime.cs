// Stand-in for UnityEngine's static services: Time (simulated), Input (fed by the host), Application,
// Screen, QualitySettings, Debug (standard error), Resources (files under the output's Resources/),
// WWW on local files, and the scene manager and analytics modules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// The engine sets these Time values each step, and deltaTime gives fixedDeltaTime while a
    /// fixed step runs. Input holds the keys pressed and touches for one frame only, and EndFrame
    /// clears them.
    /// </summary>
    public static class Time
    {
        internal static float frameDelta;
        internal static bool inFixedStep;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; internal set; }
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static Touch[] current = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static int touchCount => current.Length;
        public static Touch[] touches => current;
        public static Touch GetTouch(int index) => current[index];

        /// <summary>Host side: a key pressed, or fingers on the screen, for the coming frame.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);
        public static void SetTouches(params Touch[] touches) => current = touches;

        internal static void EndFrame()
        {
            pressed.Clear();
            current = new Touch[0];
        }
    }

    public enum SystemLanguage { English = 10, French = 14, German = 15, Italian = 21, Portuguese = 28, Spanish = 34, Unknown = 42 }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = ".";
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string version { get; set; } = "1.0";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static bool isMobilePlatform { get; set; }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Unity opens the URL in the browser; this stub only prints it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL " + url);
        public static void Quit() => Engine.QuitRequested = true;
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        /// <summary>
        /// Unity lists the display's supported modes; this stub only gives the current width and
        /// height.
        /// </summary>
        public static Resolution[] resolutions => new[] { new Resolution { width = width, height = height } };
        /// <summary>
        /// The fullscreen argument is ignored here, unlike Unity, which applies it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        public static int masterTextureLimit { get; set; }
        public static int antiAliasing { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get; set; } = true;
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
        /// <summary>
        /// Empty body, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The folder Resources.Load reads: Resources/ beside the program.</summary>
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        /// <summary>.xml and .txt files give a TextAsset, .png a Sprite, .prefab a blank UI object asset.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue(path, out Object asset))
            {
                string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(dir)
                    ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path))
                    : null;
                if (file == null) return null;
                string name = Path.GetFileNameWithoutExtension(file);
                switch (Path.GetExtension(file))
                {
                    case ".xml": case ".txt": asset = new TextAsset(File.ReadAllText(file)) { name = name }; break;
                    case ".png": asset = new Sprite { name = name }; break;
                    case ".prefab": asset = Engine.MakeAsset(new GameObject(name, typeof(RectTransform), typeof(UI.Image))); break;
                    default: return null;
                }
                loaded[path] = asset;
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Does nothing, unlike Unity, which frees unreferenced assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Reads local files (a path or a file:// URL) at once.</summary>
    public class WWW
    {
        public WWW(string url)
        {
            bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
        }
        public bool isDone => true;
        public byte[] bytes { get; }
        public string text => Encoding.UTF8.GetString(bytes);
        public static string EscapeURL(string s, Encoding e) => System.Web.HttpUtility.UrlEncode(s, e);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        /// <summary>
        /// This always gives Ok and only prints the event, unlike Unity, which sends it to its
        /// analytics service.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("analytics " + customEventName + ": " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
            return AnalyticsResult.Ok;
        }
    }
}
