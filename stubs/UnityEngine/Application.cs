// Stand-in for UnityEngine.Application, Time, Screen and SystemInfo (Unity engine): scene loads through EngineHost.SceneBuilder, simulated time (1/30 s a frame), a 1280x720 screen.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public sealed class Application
    {
        internal static string s_LoadedLevelName = "";
        internal static int s_LoadedLevel = -1;

        public static string persistentDataPath { get { return EngineHost.PersistentDataPath; } }
        public static string temporaryCachePath { get { return Path.Combine(EngineHost.PersistentDataPath, "Cache"); } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string version { get { return "1.0"; } }
        public static string unityVersion { get { return "2018.4.0f1"; } }
        public static string productName { get { return "Game"; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        public static string loadedLevelName { get { return s_LoadedLevelName; } }
        public static int loadedLevel { get { return s_LoadedLevel; } }
        public static bool isLoadingLevel { get { return Engine.s_PendingScene != null; } }

        /// <summary>Loads at the end of the current frame: destroys all but DontDestroyOnLoad objects, then EngineHost.SceneBuilder(name).</summary>
        public static void LoadLevel(string name)
        {
            Engine.s_PendingScene = name;
            Engine.s_PendingOp = null;
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            var op = new AsyncOperation();
            Engine.s_PendingScene = levelName;
            Engine.s_PendingOp = op;
            return op;
        }

        public static void Quit() { EngineHost.QuitRequested = true; }
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public class Time
    {
        internal static float s_Time;
        internal static float s_Real;
        internal static float s_Delta;
        internal static int s_Frame;
        internal static float s_LevelLoadTime;
        private static float s_TimeScale = 1f;

        internal static void Advance()
        {
            s_Frame++;
            s_Delta = EngineHost.FrameTime * s_TimeScale;
            s_Time += s_Delta;
            s_Real += EngineHost.FrameTime;
        }

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_Delta; } }
        public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
        public static float unscaledTime { get { return s_Real; } }
        public static float smoothDeltaTime { get { return s_Delta; } }
        public static float fixedDeltaTime { get { return EngineHost.FrameTime; } set { } }
        public static float fixedTime { get { return s_Time; } }
        public static float realtimeSinceStartup { get { return s_Real; } }
        public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
        public static int frameCount { get { return s_Frame; } }
        public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
    }

    public sealed class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 96f; } }
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public sealed class SystemInfo
    {
        private static string s_DeviceId;

        /// <summary>A generated id kept in the persistent folder.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceId == null)
                {
                    string file = Path.Combine(EngineHost.PersistentDataPath, "device-id.txt");
                    if (File.Exists(file)) s_DeviceId = File.ReadAllText(file).Trim();
                    if (string.IsNullOrEmpty(s_DeviceId))
                    {
                        s_DeviceId = Guid.NewGuid().ToString("N");
                        File.WriteAllText(file, s_DeviceId);
                    }
                }
                return s_DeviceId;
            }
        }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int systemMemorySize { get { return 8192; } }
    }
}
