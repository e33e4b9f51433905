// Stand-ins for UnityEngine.Application, PlayerPrefs and Debug. The host plays an Android device:
// isMobilePlatform is true; persistentDataPath is the folder the host is given.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataPath = Path.Combine(Path.GetTempPath(), "game-data");

        public static bool isMobilePlatform
        {
            // Always true, as on a phone, while Unity's value depends on the platform the game
            // runs on.
            get { return true; }
        }

        /// <summary>Setting it points PlayerPrefs and the databases at that folder.</summary>
        public static string persistentDataPath
        {
            get { return dataPath; }
            // Unity's persistentDataPath is read-only, but this setter creates the folder and
            // reloads PlayerPrefs from it.
            set
            {
                dataPath = value;
                Directory.CreateDirectory(value);
                PlayerPrefs.Load();
            }
        }

        public static void Quit()
        {
            Player.Log("application: quit");
            // Logs and sets Player.quitRequested instead of closing the application.
            Player.quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // Logs the URL, and nothing opens.
            Player.Log("open url: " + url);
        }
    }

    /// <summary>Kept in PlayerPrefs.json under persistentDataPath, written on every change.</summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        internal static void Load()
        {
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }

        private static Store Data
        {
            get
            {
                if (store == null) Load();
                return store;
            }
        }

        private static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Data.floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Data.strings[key] = value;
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Player.Log(message == null ? "Null" : message.ToString());
        }
    }
}
