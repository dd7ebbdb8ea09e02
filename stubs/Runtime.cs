// Stand-in for the Unity engine (UnityEngine): the log, the application, resources and JsonUtility.
// Resources.Load reads <path>.txt as a TextAsset, and a ScriptableObject from <path>.json, from the
// Resources folder beside the program. persistentDataPath comes from PERSISTENT_DATA_PATH and
// systemLanguage from LANG (ja… is Japanese, anything else English).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Debug
    {
        /// <summary>
        /// Fixed to false in this stub; Unity gives true in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;

        public static void Log(object message) => Application.Log(message, "", LogType.Log);

        public static void LogWarning(object message) => Application.Log(message, "", LogType.Warning);

        public static void LogError(object message) => Application.Log(message, "", LogType.Error);

        // Draws in the editor's scene view only; nothing to show here.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Application
    {
        public static event LogCallback logMessageReceived;

        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BassFishing");

        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;

        public static string loadedLevelName { get; private set; } = "";

        /// <summary>
        /// Unlike Unity, which replaces the scene's objects when the new level loads, this only
        /// records the name and logs it, so every object stays alive and keeps running.
        /// </summary>
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Debug.Log("LoadLevel " + name);
        }

        internal static void Log(object message, string stackTrace, LogType type) => logMessageReceived?.Invoke(message?.ToString(), stackTrace, type);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public static class Resources
    {
        // Like Unity, an asset is read once and the same object is handed out after that.
        private static readonly Dictionary<(string, Type), Object> sLoaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            if (!sLoaded.TryGetValue((path, typeof(T)), out Object asset))
            {
                asset = Read<T>(path);
                sLoaded[(path, typeof(T))] = asset;
            }
            return (T)asset;
        }

        private static T Read<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
            {
                return new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) } as T;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)) && File.Exists(file + ".json"))
            {
                ScriptableObject asset = ScriptableObject.CreateInstance(typeof(T));
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file + ".json"), asset);
                asset.name = Path.GetFileName(path);
                return (T)(Object)asset;
            }
            return null;
        }
    }

    /// <summary>
    /// Serializes what Unity serializes: public fields and [SerializeField] ones, nested
    /// [System.Serializable] classes, arrays, enums as numbers and vectors.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json) => (T)Read(JsonNode.Parse(json), typeof(T), null);

        public static void FromJsonOverwrite(string json, object objectToOverwrite) => Read(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite);

        private static FieldInfo[] Fields(Type type)
        {
            // Unlike Unity's JsonUtility, this writes and reads a nested class even when it lacks
            // System.Serializable. It also drops UnityEngine.Object fields, for which Unity writes
            // an instance ID.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                .Where(f => !typeof(Object).IsAssignableFrom(f.FieldType))
                .ToArray();
        }

        private static JsonNode Write(object value)
        {
            switch (value)
            {
                case null: return null;
                case string text: return JsonValue.Create(text);
                case bool flag: return JsonValue.Create(flag);
                case Enum number: return JsonValue.Create(Convert.ToInt64(number));
                case float single: return JsonValue.Create(single);
                case IConvertible number when value.GetType().IsPrimitive: return JsonValue.Create(number.ToDouble(CultureInfo.InvariantCulture));
                case Array array: return new JsonArray(array.Cast<object>().Select(Write).ToArray());
            }
            var result = new JsonObject();
            foreach (FieldInfo field in Fields(value.GetType())) result[field.Name] = Write(field.GetValue(value));
            return result;
        }

        private static object Read(JsonNode node, Type type, object existing)
        {
            if (node == null) return null;
            if (type == typeof(string)) return node.GetValue<string>();
            if (type == typeof(bool)) return node.GetValue<bool>();
            if (type.IsEnum) return Enum.ToObject(type, (long)node.GetValue<double>());
            if (type.IsPrimitive) return Convert.ChangeType(node.GetValue<double>(), type, CultureInfo.InvariantCulture);
            if (type.IsArray)
            {
                JsonArray items = node.AsArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(Read(items[i], type.GetElementType(), null), i);
                return array;
            }
            object obj = existing ?? Activator.CreateInstance(type, true);
            JsonObject members = node.AsObject();
            foreach (FieldInfo field in Fields(type))
            {
                if (members.TryGetPropertyValue(field.Name, out JsonNode value)) field.SetValue(obj, Read(value, field.FieldType, field.GetValue(obj)));
            }
            return obj;
        }
    }
}
