// Stand-in for the Unity engine's runtime services: time, screen, touch and key input set by the host,
// the log, PlayerPrefs kept in a JSON file, JsonUtility, quitting, scene loading, and the Android
// bridge, whose calls print one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; } = 1080;
        public static int height { get; } = 1920;
    }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static KeyCode? key;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode k) => key == k;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine($"log: {message}");
    }

    /// <summary>Kept in a JSON file: read when opened, written on Save and on Application.Quit.</summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, string> data;
        internal static void Open(string file)
        {
            path = file;
            data = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }
        public static bool HasKey(string key) => data.ContainsKey(key);
        public static int GetInt(string key) => data.TryGetValue(key, out var v) ? int.Parse(v) : 0;
        public static void SetInt(string key, int value) => data[key] = value.ToString();
        public static string GetString(string key) => data.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => data[key] = value;
        public static void Save() => File.WriteAllText(path, JsonSerializer.Serialize(data));
    }

    /// <summary>JSON of an object's public fields.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), fields);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, fields);
    }

    public static class Application
    {
        /// <summary>Saves PlayerPrefs and asks the host to end its run.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
            Console.WriteLine("quit");
        }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string methodName, params object[] args) =>
            Console.WriteLine($"android: {className}.{methodName}({string.Join(", ", args)})");
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built by the host at the end of the first frame in which activation is allowed.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var load = new AsyncOperation { sceneName = sceneName };
            Engine.loads.Add(load);
            return load;
        }
    }
}
