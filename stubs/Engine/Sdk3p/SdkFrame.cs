// Shared by the SDK stand-ins (no SDK counterpart): runs their queued callbacks at the next Host.OnFrame.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class SdkFrame
{
    static List<Action> s_Queue = new List<Action>();

    static SdkFrame()
    {
        Host.OnFrame += Run;
        Host.OnReset += () => s_Queue.Clear();
    }

    internal static void Later(Action action)
    {
        s_Queue.Add(action);
    }

    static void Run()
    {
        List<Action> due = s_Queue;
        s_Queue = new List<Action>();
        foreach (Action action in due)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
