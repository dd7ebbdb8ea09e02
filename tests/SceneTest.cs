/*
 * Base for tests that build the scene. Each instance gets its own temporary save folder, English
 * language and an online server, and it records every log message. Short helpers find objects by a
 * slash path, send them messages, and read their text, sprite and active state. Start and Send
 * each run one frame afterwards, so results are visible to the next assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NCMB;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scene with its own save folder, records the log, and fails a test that logged
/// an error.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly List<string> Logs = new List<string>();
    /// <summary>
    /// xUnit creates one instance per test, so each test gets a fresh GUID folder and never sees
    /// another test's save.
    /// </summary>
    private readonly string mSaveFolder = Path.Combine(Path.GetTempPath(), "scene-test-" + Guid.NewGuid());

    protected SceneTest()
    {
        // This points the scene's persistent data path at this test's folder, where WriteSave puts
        // PlayerData.json, and resets state a previous test may have changed. These settings are
        // process-wide, which is why parallel test runs are turned off.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", mSaveFolder);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        NCMBServer.IsOffline = false;
        Application.logMessageReceived += OnLog;
    }

    protected string SavePath => Path.Combine(mSaveFolder, "PlayerData.json");

    protected static GameManager Game => Singleton<GameManager>.Instance;

    protected static string Today => DateTime.Now.ToString("yyyy-MM-dd");

    protected void WriteSave(string json)
    {
        Directory.CreateDirectory(mSaveFolder);
        File.WriteAllText(SavePath, json);
    }

    protected static void Start()
    {
        SceneBuilder.Build();
        Engine.Frame();
    }

    protected static void Send(string path, string message, object value = null)
    {
        At(path).SendMessage(message, value);
        Engine.Frame();
    }

    protected static GameObject At(string path)
    {
        // Only the first slash splits the path: the first name is found as a scene root, and the
        // rest, which may hold more slashes, is searched under its transform.
        string[] names = path.Split('/', 2);
        GameObject root = SceneBuilder.Find(names[0]);
        return names.Length == 1 ? root : root.transform.Find(names[1]).gameObject;
    }

    protected static T Get<T>(string path) => At(path).GetComponent<T>();

    protected static string TextOf(string path) => Get<UnityEngine.UI.Text>(path).text;

    protected static string SpriteOf(string path) => Get<tk2dSprite>(path).SpriteName;

    protected static bool Shown(string path) => At(path).activeSelf;

    /// <summary>
    /// Plain logs are kept as the bare message so tests can match "SE ..." or "Analytics ..."
    /// lines, while warnings, errors and exceptions get their type as a prefix that Dispose checks.
    /// </summary>
    private void OnLog(string message, string stackTrace, LogType type) => Logs.Add(type == LogType.Log ? message : type + ": " + message);

    public void Dispose()
    {
        // Cleanup runs before the assertion, so a failing check still leaves the server online and
        // the folder deleted.
        Application.logMessageReceived -= OnLog;
        NCMBServer.IsOffline = false;
        if (Directory.Exists(mSaveFolder))
        {
            Directory.Delete(mSaveFolder, true);
        }
        Assert.DoesNotContain(Logs, l => l.StartsWith("Error") || l.StartsWith("Exception"));
    }
}
