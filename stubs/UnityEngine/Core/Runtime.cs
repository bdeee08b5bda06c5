// 替身：Unity 引擎的 Time、Debug、Application、Screen、SystemInfo、Input、PlayerPrefs 与特性（按本应用的调用写成）
// 设置（环境变量）：UNITY_STUB_DATA 数据目录（默认 ./.playerdata），UNITY_STUB_STREAMING（StreamingAssets 目录），
// UNITY_STUB_OFFLINE=1 表示无网络，UNITY_STUB_VERSION 应用版本（默认 1.0.0）
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }
    public enum KeyCode { None = 0, Escape = 27, LeftArrow = 276 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
        static float s_Last;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// timeScale never affects time or deltaTime here, so the unscaled values equal the scaled
        /// ones. In Unity, timeScale scales both deltaTime and time.
        /// </summary>
        public static float unscaledDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// Not reset when a scene loads, unlike Unity.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
        public static float unscaledTime { get { return time; } }
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        internal static void Advance(float step)
        {
            float now = realtimeSinceStartup;
            // A positive step is used as given. Otherwise the real gap is capped at a fixed 0.1 s,
            // so a 0.25 s stall advances time by only 0.1. Unity caps it with the adjustable
            // Time.maximumDeltaTime instead.
            deltaTime = step > 0f ? step : Mathf.Min(now - s_Last, 0.1f);
            s_Last = now;
            time += deltaTime;
            frameCount++;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed at true. Unity reports true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        // 写到控制台的每一行（宿主和测试可读）
        public static readonly List<string> History = new List<string>();

        static void Write(LogType type, object message, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            string line = (type == LogType.Log ? "" : "[" + type + "] ") + text;
            lock (History) History.Add(line);
            Console.WriteLine(line);
            Application.RaiseLog(text, stack ?? "", type);
        }
        public static void Log(object message) { Write(LogType.Log, message, null); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Write(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception e) { Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace); }
        public static void LogException(Exception e, Object context) { LogException(e); }
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed", null); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message, null); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event LowMemoryCallback lowMemory;
        public static event Action quitting;

        static string s_Data;
        static NetworkReachability? s_Reach;

        static string Setting(string name, string def)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? def : v;
        }
        // 数据根目录（UNITY_STUB_DATA）；测试可改
        public static string DataRoot
        {
            get { return s_Data ?? (s_Data = Path.GetFullPath(Setting("UNITY_STUB_DATA", ".playerdata"))); }
            set { s_Data = Path.GetFullPath(value); PlayerPrefs.Reload(); }
        }
        static string Dir(string sub) { string p = Path.Combine(DataRoot, sub); Directory.CreateDirectory(p); return p.Replace('\\', '/'); }

        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isMobilePlatform { get { return true; } }
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static string version { get { return Setting("UNITY_STUB_VERSION", "1.0.0"); } }
        public static string identifier { get { return "com.zaltevan.homeapp"; } }
        public static int targetFrameRate = 60;
        public static bool runInBackground;
        public static string dataPath { get { return Dir("app/Assets"); } }
        public static string persistentDataPath { get { return Dir("persistent"); } }
        public static string temporaryCachePath { get { return Dir("cache"); } }
        public static string streamingAssetsPath
        {
            get { return Path.GetFullPath(Setting("UNITY_STUB_STREAMING", Path.Combine(DataRoot, "StreamingAssets"))).Replace('\\', '/'); }
        }
        public static NetworkReachability internetReachability
        {
            get
            {
                if (s_Reach.HasValue) return s_Reach.Value;
                return Setting("UNITY_STUB_OFFLINE", "0") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }
        // 宿主或测试设置网络状态（null 时回到设置）
        public static void SetInternetReachability(NetworkReachability? r) { s_Reach = r; }

        public static bool QuitRequested { get; private set; }
        /// <summary>
        /// Only sets QuitRequested and raises quitting, and the process keeps running. Unity shuts
        /// the player down.
        /// </summary>
        public static void Quit()
        {
            QuitRequested = true;
            quitting?.Invoke();
        }
        public static void ResetQuit() { QuitRequested = false; }
        /// <summary>
        /// Only logs the URL. Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        public static void RaiseLowMemory() { lowMemory?.Invoke(); }

        internal static void RaiseLog(string text, string stack, LogType type)
        {
            logMessageReceived?.Invoke(text, stack, type);
            logMessageReceivedThreaded?.Invoke(text, stack, type);
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 440f;
        public static bool fullScreen = true;
        public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed values, not read from any real device as Unity does.
        /// </summary>
        public static string deviceUniqueIdentifier { get { return "stub-device-0001"; } }
        public static string deviceModel { get { return "StubPhone"; } }
        public static string operatingSystem { get { return "Android OS 10 / API-29"; } }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
        public Vector3 rotationRate;
        public Vector3 rotationRateUnbiased;
        public Vector3 gravity = new Vector3(0, -1, 0);
    }

    // 输入：宿主或测试设置本帧的触摸、鼠标和按键，帧末清除“按下/抬起”
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static readonly bool[] s_Mouse = new bool[3], s_MouseDown = new bool[3], s_MouseUp = new bool[3];
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static readonly Gyroscope gyro = new Gyroscope();
        public static bool multiTouchEnabled = true;
        public static bool touchSupported { get { return true; } }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        public static bool GetMouseButton(int b) { return s_Mouse[b]; }
        public static bool GetMouseButtonDown(int b) { return s_MouseDown[b]; }
        public static bool GetMouseButtonUp(int b) { return s_MouseUp[b]; }
        /// <summary>
        /// An axis that was never set returns 0 here. Unity throws an ArgumentException for an axis
        /// that is not set up.
        /// </summary>
        public static float GetAxis(string name) { return s_Axes.TryGetValue(name, out var v) ? v : 0f; }

        // 宿主 API
        public static void PressKey(KeyCode key) { s_Down.Add(key); s_Up.Add(key); }
        public static void SetMouseButton(int b, bool pressed)
        {
            if (pressed && !s_Mouse[b]) s_MouseDown[b] = true;
            if (!pressed && s_Mouse[b]) s_MouseUp[b] = true;
            s_Mouse[b] = pressed;
        }
        public static void SetAxis(string name, float v) { s_Axes[name] = v; }

        internal static void EndFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            for (int i = 0; i < 3; i++) { s_MouseDown[i] = false; s_MouseUp[i] = false; }
        }
    }

    // PlayerPrefs 存在数据目录的 playerprefs.json
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;
        static string FilePath { get { return Path.Combine(Application.DataRoot, "playerprefs.json"); } }
        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, object>()
                        : new Dictionary<string, object>();
                }
                return s_Values;
            }
        }
        internal static void Reload() { s_Values = null; }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string def) { return Values.TryGetValue(key, out var v) && v is string s ? s : def; }
        public static int GetInt(string key, int def = 0) { return Values.TryGetValue(key, out var v) && v is long l ? (int)l : def; }
        public static float GetFloat(string key, float def = 0f) { return Values.TryGetValue(key, out var v) && v is double d ? (float)d : def; }
        /// <summary>
        /// Each setter rewrites the whole file at once. Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void SetInt(string key, int value) { Values[key] = (long)value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = (double)value; Save(); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.DataRoot);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
        public AddComponentMenu(string menuName, int order) { }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute { }
}
