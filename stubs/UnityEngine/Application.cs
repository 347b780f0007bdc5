// Stand-in for the Unity engine, which can't be had here: Application, PlayerPrefs, Resources and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// Set by Quit; the host's loop ends on it.
        /// </summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>
        /// Loads the scene at the end of the frame, as Unity does.
        /// </summary>
        public static void LoadLevel(string name)
        {
            SceneManager.s_pending = name;
        }

        /// <summary>
        /// There is no browser: the address is printed.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    /// <summary>
    /// Kept in memory, read at start from one file and written back by Save; the environment
    /// variable PLAYERPREFS_FILE names the file, else it lies beside the program.
    /// </summary>
    public static class PlayerPrefs
    {
        internal class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        internal static Store s_store;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); }
        }

        private static Store Data
        {
            get
            {
                if (s_store == null)
                {
                    s_store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return s_store;
            }
        }

        public static bool HasKey(string key)
        {
            return Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            int value;
            return Data.Ints.TryGetValue(key, out value) ? value : 0;
        }

        public static float GetFloat(string key)
        {
            float value;
            return Data.Floats.TryGetValue(key, out value) ? value : 0;
        }

        public static string GetString(string key)
        {
            string value;
            return Data.Strings.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetInt(string key, int value)
        {
            Data.Ints[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Data.Floats[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Data.Strings[key] = value;
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/&lt;path&gt;.json beside the program: "$type" names the ScriptableObject
        /// class, the other entries fill its public fields. Null when there is no such file.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            JsonElement root = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
            string typeName = root.GetProperty("$type").GetString();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
            Object asset = (Object)Activator.CreateInstance(type);
            asset.name = path;
            JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                JsonElement value;
                if (root.TryGetProperty(f.Name, out value))
                {
                    f.SetValue(asset, value.Deserialize(f.FieldType, options));
                }
            }
            return asset;
        }

        /// <summary>
        /// Every object of the loaded scene of that type, inactive ones too.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return GameObject.Scene().SelectMany(g => new Object[] { g }.Concat(g.m_components)).OfType<T>().ToArray();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
