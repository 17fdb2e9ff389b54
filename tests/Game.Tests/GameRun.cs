// Starts the game in the test's process the way Program does, and runs the player's commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using NetServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public static class GameRun
{
    static ReplacementServer s_Server;

    // A fresh player (own PlayerPrefs file) on an English device, the game started at scene 0 and run until the Index scene is up (its Start has run).
    public static void Start()
    {
        CultureInfo.CurrentUICulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("en-US");
        Environment.SetEnvironmentVariable("GAME_PREFS_PATH", Path.Combine(Path.GetTempPath(), "game-prefs-" + Guid.NewGuid().ToString("N") + ".json"));
        Restart();
    }

    // The app killed and opened again: same PlayerPrefs file, scene 0, run until the Index scene is up (its Start has run).
    public static void Restart()
    {
        if (s_Server == null)
        {
            s_Server = ReplacementServer.Start();
            Program.RegisterScenes();
        }
        Environment.SetEnvironmentVariable("GAME_TIME_HOST", "127.0.0.1");
        Environment.SetEnvironmentVariable("GAME_TIME_PORT", s_Server.DaytimePort.ToString());
        Environment.SetEnvironmentVariable("GAME_CONNECT_URL", "http://127.0.0.1:" + s_Server.HttpPort + "/");
        // A time request an earlier run left on its worker thread ends first: DateTimeFromNet skips a request while one is busy.
        System.Threading.Thread.Sleep(300);
        Host.Start(0);
        for (int i = 0; i < 300 && Scene != "Index"; i++)
        {
            Host.Frame();
        }
        Assert.True(Scene == "Index", "Index scene not reached; errors: " + string.Join(" | ", Host.Errors));
        Host.Frame();
    }

    public static void Do(params string[] commands)
    {
        foreach (var c in commands)
        {
            Program.Run(c);
        }
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    // The component T on the object named name, active or not (the first found in hierarchy order).
    public static T Find<T>(string name) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)
            .SelectMany(t => t.GetComponentsInChildren<T>(true)).FirstOrDefault(c => c.name == name);
    }

    public static string Text(string name)
    {
        return Find<UnityEngine.UI.Text>(name).text;
    }

    public static bool Active(string name)
    {
        return Find<Transform>(name).gameObject.activeInHierarchy;
    }

    // The Button named name is interactable.
    public static bool On(string name)
    {
        return Find<UnityEngine.UI.Button>(name).interactable;
    }

    public static void AssertNoErrors()
    {
        Assert.True(Host.Errors.Count == 0, "errors logged: " + string.Join(" | ", Host.Errors));
    }
}
