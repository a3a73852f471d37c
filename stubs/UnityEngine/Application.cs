// Stand-in for the Unity engine's application services, saved preferences and log.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>No engine splash runs here.</summary>
        public static bool isShowingSplashScreen => false;

        /// <summary>The folder named by PERSISTENT_DATA_PATH, or one under the user's local data.</summary>
        public static string persistentDataPath =>
            System.Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "escape-rooms");

        /// <summary>There is no browser here: the address is printed.</summary>
        public static void OpenURL(string url) => System.Console.WriteLine("[open] " + url);

        /// <summary>There is no renderer here: a blank 1x1 PNG is written under persistentDataPath.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(persistentDataPath);
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), new byte[] {
                137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 1, 0, 0, 0, 1, 8, 0, 0, 0, 0, 58, 126, 155, 85,
                0, 0, 0, 10, 73, 68, 65, 84, 120, 156, 99, 96, 0, 0, 0, 2, 0, 1, 72, 175, 164, 113, 0, 0, 0, 0, 73, 69, 78, 68, 174, 66, 96, 130 });
        }
    }

    /// <summary>Values live in a file under persistentDataPath, so a new start resumes them.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        public static int GetInt(string key, int defaultValue) => Load().TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            var values = Load();
            values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        static Dictionary<string, int> Load()
        {
            var values = new Dictionary<string, int>();
            if (File.Exists(FilePath))
                foreach (var line in File.ReadAllLines(FilePath))
                {
                    int split = line.IndexOf('=');
                    values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                }
            return values;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine("[log] " + message);
    }
}
