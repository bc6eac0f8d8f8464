// Stand-in for the Unity engine: Application, Screen, Time, SystemInfo, Debug, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        // The folder named by PERSISTENT_DATA_PATH, else a folder under the user's home; created when missing.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                    path = Path.Combine(home, ".config", "unity3d", "SwimmerGame");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // The folder "Data" beside the running program; its "assets" folder holds the streaming assets
        // (what "jar:file://" + dataPath + "!/assets/" names on Android).
        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
        }

        public static int targetFrameRate = -1;

        // The game's network is the proxy named by WWW_PROXY; without it nothing is reachable.
        public static NetworkReachability internetReachability
        {
            get
            {
                return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WWW_PROXY"))
                    ? NetworkReachability.NotReachable
                    : NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        // Asks the host to end the game (EngineLoop.QuitRequested), once the requests already sent are answered.
        public static void Quit()
        {
            WWW.WaitPending();
            EngineLoop.QuitRequested = true;
        }
    }

    // The Android TV's screen.
    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public static class Time
    {
        internal const int FramesPerSecond = 30;
        internal const float Step = 1f / FramesPerSecond;
        internal static double timeD;

        // The host's fixed frame step.
        public static float deltaTime
        {
            get { return Step; }
        }

        // Game time in seconds at the start of this frame.
        public static float time
        {
            get { return (float)timeD; }
        }
    }

    public static class SystemInfo
    {
        static string uniqueId;

        // Stable for this machine: a hash of its machine id (or of its name and MAC when there is none).
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (uniqueId == null)
                {
                    string source = ReadFirstLine("/etc/machine-id") ?? ReadFirstLine("/var/lib/dbus/machine-id")
                        ?? Environment.MachineName + AndroidJavaObject.MacAddress();
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(source));
                    uniqueId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return uniqueId;
            }
        }

        public static string deviceModel
        {
            get
            {
                string product = ReadFirstLine("/sys/class/dmi/id/product_name");
                string vendor = ReadFirstLine("/sys/class/dmi/id/sys_vendor");
                if (string.IsNullOrEmpty(product))
                    return Environment.MachineName;
                return string.IsNullOrEmpty(vendor) ? product : product + " (" + vendor + ")";
            }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        // There is no graphics device here.
        public static int graphicsDeviceID
        {
            get { return 0; }
        }

        static string ReadFirstLine(string path)
        {
            try
            {
                if (!File.Exists(path))
                    return null;
                string line = File.ReadAllText(path).Trim();
                return line.Length == 0 ? null : line.Split('\n')[0];
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    // Messages go to the standard error stream, so the host's standard output only shows what it prints.
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("[warning] " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("[error] " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("[exception] " + exception);
        }
    }

    // Saved at once to "playerprefs.json" in Application.persistentDataPath (re-read when that folder changes).
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.json";

        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string storePath;

        public static void SetInt(string key, int value)
        {
            Store s = Load();
            s.strings.Remove(key);
            s.ints[key] = value;
            Save(s);
        }

        public static int GetInt(string key)
        {
            int value;
            return Load().ints.TryGetValue(key, out value) ? value : 0;
        }

        public static void SetString(string key, string value)
        {
            Store s = Load();
            s.ints.Remove(key);
            s.strings[key] = value;
            Save(s);
        }

        public static string GetString(string key)
        {
            string value;
            return Load().strings.TryGetValue(key, out value) ? value : "";
        }

        static Store Load()
        {
            string path = Path.Combine(Application.persistentDataPath, FileName);
            if (store != null && path == storePath)
                return store;
            storePath = path;
            store = null;
            if (File.Exists(path))
            {
                try
                {
                    store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path));
                }
                catch (JsonException e)
                {
                    Debug.LogError("PlayerPrefs: cannot read " + path + ": " + e.Message);
                }
            }
            if (store == null)
                store = new Store();
            return store;
        }

        static void Save(Store s)
        {
            File.WriteAllText(storePath, JsonSerializer.Serialize(s));
        }

        internal static void ClearCache()
        {
            store = null;
            storePath = null;
        }
    }
}
