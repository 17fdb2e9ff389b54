// Stand-in for the Unity player: registers the scenes, loads scene 0 and plays the host's part, one command a line from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void RegisterScenes()
    {
        Host.RegisterScene(0, "Init", InitScene.Build);
        Host.RegisterScene(1, "Index", IndexScene.Build);
        Host.RegisterScene(2, "Main", MainScene.Build);
        Host.RegisterScene(3, "Battle", BattleScene.Build);
    }

    public static void Main()
    {
        RegisterScenes();
        Host.Start(0);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // In Unity frames run while the player reads the screen: the command first sees a frame's worth of what came in since the last one.
            Host.Frame();
            Run(line);
        }
    }

    // Performs one command: tap NAME, drag FROM TO, type NAME TEXT, swipe DX DY, pinch SCALE, wait SECONDS, pause, resume, show, quit.
    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        Array.Resize(ref words, 3);
        string refused = null;
        switch (words[0])
        {
            case "tap":
                refused = Host.Tap(words[1]);
                break;
            case "drag":
                refused = Host.Drag(words[1], words[2]);
                break;
            case "type":
                refused = Host.Type(words[1], words[2] ?? "") ? null : "no active " + words[1];
                break;
            case "swipe":
                Host.Swipe(Num(words[1]), Num(words[2]));
                break;
            case "pinch":
                Host.Pinch(Num(words[1]));
                break;
            case "wait":
                Host.Wait(Num(words[1]));
                break;
            case "pause":
                Host.Pause();
                break;
            case "resume":
                Host.Resume();
                break;
            case "show":
                foreach (var s in Host.Show())
                {
                    Console.WriteLine(s);
                }
                break;
            case "quit":
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
        if (refused != null)
        {
            Console.WriteLine(refused);
        }
    }

    static float Num(string s)
    {
        float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
        return value;
    }
}
