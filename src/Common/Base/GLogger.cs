using System;
using UnityEngine;

namespace Common.Base
{
    /// <summary>
    /// The game's log, written to the engine's log (UnityEngine.Debug).
    /// </summary>
    public static class GLogger
    {
        /// <summary>
        /// Channel numbers for LogInformation.
        /// </summary>
        public static class Module
        {
            public const int PLATFORM_SDK = 10;
        }

        /// <summary>
        /// Whether LogInformation lines are written; the engine log and the SDKs' debug output follow it.
        /// </summary>
        public static bool EnableDebug = true;

        /// <summary>
        /// The message is a format string only when arguments follow it.
        /// </summary>
        public static void Log(string message, params object[] args)
        {
            Debug.Log(Format(message, args));
        }

        public static void LogError(string message, params object[] args)
        {
            Debug.LogError(Format(message, args));
        }

        /// <summary>
        /// An error under a tag; info is a text or an exception.
        /// </summary>
        public static void LogErrInfo(string tag, object info)
        {
            Debug.LogError(string.Format("[{0}] {1}", tag, info));
        }

        /// <summary>
        /// A debug line of a channel (DebugFilter, GLogType or GLogger.Module value) and a tag,
        /// written while EnableDebug is on.
        /// </summary>
        public static void LogInformation(int channel, string tag, string message)
        {
            if (EnableDebug)
            {
                Debug.Log(string.Format("[{0}][{1}] {2}", channel, tag, message));
            }
        }

        public static void LogInformation(string tag, string message)
        {
            if (EnableDebug)
            {
                Debug.Log(string.Format("[{0}] {1}", tag, message));
            }
        }

        private static string Format(string message, object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return message;
            }
            return string.Format(message, args);
        }
    }
}
