// Stands in for UnityEngine.Application, Screen, QualitySettings, Handheld and Debug: the platform, the
// network state, the screen and the data path are set by the host; URLs, quitting, vibration and logs print.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        WSAPlayerX86 = 18,
        WSAPlayerX64 = 19,
        WSAPlayerARM = 20,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool QuitRequested { get; private set; }

        private static string _persistentDataPath;

        // Unity's place for a Linux player: $XDG_CONFIG_HOME/unity3d/<company>/<product>, else ~/.config/unity3d/...
        public static string persistentDataPath
        {
            // Gives the same Linux-style path on every platform and can be overridden by the
            // setter. Unity's property is read-only and varies by platform.
            get
            {
                if (_persistentDataPath != null)
                {
                    return _persistentDataPath;
                }
                string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
                if (string.IsNullOrEmpty(config))
                {
                    config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
                }
                return Path.Combine(config, "unity3d", "DefaultCompany", "CabGame");
            }
            set => _persistentDataPath = value;
        }

        /// <summary>
        /// OpenURL, Quit and Vibrate here only log (Quit also sets QuitRequested). Unity opens the
        /// link, ends the player and vibrates.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            QuitRequested = true;
            Debug.Log("Application.Quit");
        }

        internal static void Reset()
        {
            platform = RuntimePlatform.WindowsEditor;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            QuitRequested = false;
            _persistentDataPath = null;
            Screen.width = 1080;
            Screen.height = 1920;
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Handheld.Vibrate");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }
}
