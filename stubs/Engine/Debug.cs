// Stand-in for Unity's Debug (not the engine): Log to standard output, warnings and errors to standard error; errors are kept in Host.Errors.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); lock (Host.Errors) Host.Errors.Add(message?.ToString()); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); lock (Host.Errors) Host.Errors.Add(exception.GetType().Name + ": " + exception.Message); }
    }
}
