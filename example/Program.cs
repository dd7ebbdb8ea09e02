using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the scene, runs frames and passes typed commands on, one a line:
///   &lt;object&gt; &lt;message&gt; [value]   send a message (a button press or a public call)
///   move &lt;object&gt; x y z          place an object
///   frame [n]                   run n frames
/// After each command it runs a frame and prints what changed on screen.
/// </summary>
public static class Program
{
    private const string Usage = "usage: <object> <message> [value] | move <object> x y z | frame [n]";

    public static void Main()
    {
        Application.logMessageReceived += (message, stackTrace, type) => Console.WriteLine((type == LogType.Log ? "log" : type.ToString()) + ": " + message);
        SceneBuilder.Build();
        Engine.Frame();
        Dictionary<string, string> shown = Snapshot();
        foreach (var entry in shown.Where(e => !(e.Key.EndsWith(" position") && e.Value == "(0.00, 0.00, 0.00)" || e.Key.EndsWith(" scale") && e.Value == "(1.00, 1.00, 1.00)")))
        {
            Console.WriteLine(entry.Key + ": " + entry.Value);
        }

        string level = Application.loadedLevelName;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            int frames = 1;
            try
            {
                if (words[0] == "frame")
                {
                    frames = words.Length > 1 ? int.Parse(words[1]) : 1;
                }
                else if (!Run(words))
                {
                    continue;
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
            {
                // a typed value that does not convert
                Console.WriteLine(Usage + "  (" + e.Message + ")");
                continue;
            }
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }

            Dictionary<string, string> now = Snapshot();
            foreach (var entry in now.Where(e => !shown.TryGetValue(e.Key, out string before) || before != e.Value))
            {
                Console.WriteLine(entry.Key + ": " + entry.Value);
            }
            shown = now;
            if (Application.loadedLevelName != level)
            {
                level = Application.loadedLevelName;
                Console.WriteLine("trip: " + Describe(Singleton<GameManager>.Instance.GetFreeFishingInfo()));
            }
        }
    }

    private static bool Run(string[] words)
    {
        GameObject target = SceneBuilder.Find(words.Length > 1 ? words[1] : "");
        if (words[0] == "move" && words.Length == 5 && target != null)
        {
            float[] xyz = words.Skip(2).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
            target.transform.position = new Vector3(xyz[0], xyz[1], xyz[2]);
            return true;
        }
        target = SceneBuilder.Find(words[0]);
        if (target == null || words.Length < 2)
        {
            Console.WriteLine(Usage + "  (no object '" + words[0] + "')");
            return false;
        }
        object value = null;
        if (words.Length > 2)
        {
            // the value is turned into the type the receiving method takes
            Type type = target.GetComponents<MonoBehaviour>().Select(c => Engine.FindMethod(c.GetType(), words[1]))
                .FirstOrDefault(m => m != null && m.GetParameters().Length == 1)?.GetParameters()[0].ParameterType;
            if (type == null)
            {
                Console.WriteLine("no method " + words[1] + " with a value on " + words[0]);
                return false;
            }
            value = type.IsEnum ? Enum.Parse(type, words[2], true) : Convert.ChangeType(words[2], type, CultureInfo.InvariantCulture);
        }
        target.SendMessage(words[1], value);
        return true;
    }

    // What the screen shows: objects shown or hidden, texts, sprites, renderers, animators, places,
    // and the values the game's scripts show in the inspector.
    private static Dictionary<string, string> Snapshot()
    {
        var shown = new Dictionary<string, string>();
        foreach (GameObject gameObject in Engine.Objects)
        {
            string path = gameObject.name;
            for (Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent)
            {
                path = parent.name + "/" + path;
            }
            shown[path] = gameObject.activeSelf ? "shown" : "hidden";
            shown[path + " position"] = gameObject.transform.position.ToString();
            shown[path + " scale"] = gameObject.transform.localScale.ToString();
            foreach (Component component in gameObject.GetComponents<Component>())
            {
                switch (component)
                {
                    case UnityEngine.UI.Text text:
                        shown[path + " text"] = text.text;
                        break;
                    case tk2dSprite sprite:
                        shown[path + " sprite"] = sprite.SpriteName;
                        break;
                    case Renderer renderer:
                        shown[path + " renderer"] = (renderer.enabled ? "on " : "off ") + string.Join(" ", renderer.materials.Select(m => m.mainTexture?.name));
                        break;
                    case Animator animator:
                        shown[path + " animator"] = "state " + animator.StateName + ", speed " + animator.speed + ", set " + string.Join(" ", animator.Bools.Where(b => b.Value).Select(b => b.Key));
                        break;
                    case MonoBehaviour behaviour when behaviour.GetType().Assembly == typeof(GameManager).Assembly:
                        Members(behaviour, path + " " + behaviour.GetType().Name, shown, 0);
                        break;
                }
            }
        }
        return shown;
    }

    private static void Members(object obj, string prefix, Dictionary<string, string> shown, int depth)
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
        foreach (MemberInfo member in obj.GetType().GetFields(Flags).Cast<MemberInfo>().Concat(obj.GetType().GetProperties(Flags).Where(p => p.GetMethod != null && p.GetIndexParameters().Length == 0)))
        {
            object value;
            try
            {
                value = member is FieldInfo field ? field.GetValue(obj) : ((PropertyInfo)member).GetValue(obj);
            }
            catch (TargetInvocationException)
            {
                continue;
            }
            Type type = value?.GetType();
            if (type == null)
            {
                continue;
            }
            if (type == typeof(string) || type.IsPrimitive || type.IsEnum || type.IsValueType)
            {
                shown[prefix + "." + member.Name] = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            else if (value is Array array && (type.GetElementType().IsPrimitive || type.GetElementType().IsEnum))
            {
                shown[prefix + "." + member.Name] = string.Join(",", array.Cast<object>());
            }
            else if (depth == 0 && type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == typeof(GameManager).Assembly)
            {
                Members(value, prefix + "." + member.Name, shown, 1);
            }
        }
    }

    private static string Describe(object obj)
    {
        return string.Join(", ", obj.GetType().GetFields().Select(f => f.Name + " " + Convert.ToString(f.GetValue(obj), CultureInfo.InvariantCulture)));
    }
}
