// Stand-in for the Unity engine: Application (paths of this machine, quit flag and focus event).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isPlaying => true;
        public static bool isEditor => false;
        /// <summary>
        /// Fixed here, unlike Unity, which returns the version set for the project.
        /// </summary>
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;

        // UNITY_PERSISTENT_DATA_PATH overrides the per-user folder (tests point it elsewhere).
        public static string persistentDataPath
        {
            get
            {
                string overridePath = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                string path = string.IsNullOrEmpty(overridePath)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Game")
                    : overridePath;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath => AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

        public static event Action<bool> focusChanged;
        public static event Action quitting;

        public static void Quit() => Quit(0);

        public static void Quit(int exitCode)
        {
            if (EngineLoop.QuitRequested)
            {
                return;
            }
            EngineLoop.QuitRequested = true;
            EngineLoop.ExitCode = exitCode;
            EngineLoop.SendApplicationQuit();
            quitting?.Invoke();
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which opens the URL.
        /// </summary>
        public static void OpenURL(string url)
        {
        }
    }
}
