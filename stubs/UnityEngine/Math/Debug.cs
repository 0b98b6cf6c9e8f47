// Stand-in for the Unity engine: Debug logging, written to the standard error stream.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static Logger mLogger = new Logger();

        /// <summary>The engine's logger; when its logEnabled is false, Debug writes nothing.</summary>
        public static ILogger logger { get { return mLogger; } }

        public static void Log(object message) { Write("", message); }

        public static void LogWarning(object message) { Write("Warning: ", message); }

        public static void LogError(object message) { Write("Error: ", message); }

        public static void LogException(Exception exception) { Write("Exception: ", exception); }

        private static void Write(string prefix, object message)
        {
            if (!mLogger.logEnabled) return;
            Console.Error.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
        }
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;
    }
}
