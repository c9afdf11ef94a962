// Engine stand-in: Unity's Debug: one line each to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogError(object message) { Console.Out.WriteLine("ERROR: " + Text(message)); }

        // Type, message and the first stack line, as the engine logs a script's exception.
        public static void LogException(Exception e)
        {
            string stack = e.StackTrace ?? "";
            int nl = stack.IndexOf('\n');
            string first = (nl >= 0 ? stack.Substring(0, nl) : stack).Trim();
            LogError(e.GetType().Name + ": " + e.Message + (first.Length > 0 ? " " + first : ""));
        }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
