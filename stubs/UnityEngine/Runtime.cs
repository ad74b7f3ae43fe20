// Stand-in for the Unity engine (UnityEngine): time, application and level loading, PlayerPrefs
// (kept in memory; the host saves them to a file), random numbers, the log, resources and WWW
// (a real HTTP GET whose scheme and host the setting WWW_HOST replaces).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static readonly List<Touch> touches = new List<Touch>();

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>The scene's place in the order the host added the scenes.</summary>
        public static int loadedLevel { get { return Engine.sceneOrder.IndexOf(loadedLevelName); } }

        /// <summary>Loads the level at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        public static void LoadLevel(int index) { Engine.RequestLoad(Engine.sceneOrder[index]); }

        /// <summary>The browser is the device's part: the URL is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private static string file;

        /// <summary>Starts from the saved file (null: memory only); each change is saved to it.</summary>
        public static void Clear(string path)
        {
            values.Clear();
            file = path;
            if (path != null && File.Exists(path))
                foreach (KeyValuePair<string, string> kv in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)))
                    values[kv.Key] = kv.Value;
        }

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }

        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out string v) ? v : defaultValue; }

        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        private static void Set(string key, string value)
        {
            values[key] = value;
            // Unity keeps PlayerPrefs changes in memory until PlayerPrefs.Save or quitting, but
            // this stub rewrites the whole JSON file on every set, and on DeleteAll.
            Save();
        }

        private static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }

        /// <summary>The top is excluded (as Unity's int form).</summary>
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, while Unity reports the real window or screen size in pixels.
        /// </summary>
        public static int width = 1136, height = 640;
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Resource(path); }

        public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.assets.Where(type.IsInstanceOfType).ToArray(); }

        /// <summary>
        /// This does nothing here, while Unity frees the given asset's memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }

        public static void UnloadUnusedAssets() { }
    }

    public class WWW
    {
        private static readonly HttpClient http = new HttpClient();
        private readonly Task request;

        public WWW(string url)
        {
            this.url = url;
            request = Fetch(Redirect(url));
        }

        public string url { get; }
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone { get { return request.IsCompleted; } }

        /// <summary>WWW_HOST (default http://127.0.0.1:8080) replaces the scheme and host of the URL.</summary>
        internal static string Redirect(string url)
        {
            string host = Environment.GetEnvironmentVariable("WWW_HOST") ?? "http://127.0.0.1:8080";
            return host.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        private async Task Fetch(string address)
        {
            try
            {
                HttpResponseMessage response = await http.GetAsync(address);
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
