// Stand-in for the Unity engine: Debug (writes to the console; drawing calls do nothing).
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed at true; Unity gives true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => true;

        static void Write(LogType type, string message, string stackTrace)
        {
            string prefix = type == LogType.Log ? string.Empty : "[" + type + "] ";
            if (type == LogType.Log || type == LogType.Warning)
            {
                Console.Out.WriteLine(prefix + message);
            }
            else
            {
                Console.Error.WriteLine(prefix + message);
                if (type == LogType.Exception && stackTrace.Length > 0)
                {
                    Console.Error.WriteLine(stackTrace);
                }
            }
        }

        static string Text(object message) => message == null ? "Null" : message.ToString();

        public static void Log(object message) => Write(LogType.Log, Text(message), string.Empty);
        /// <summary>
        /// The context object is ignored here and in every overload that takes one; Unity uses it
        /// to link the message to that object in the editor.
        /// </summary>
        public static void Log(object message, Object context) => Write(LogType.Log, Text(message), string.Empty);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args), string.Empty);
        public static void LogFormat(Object context, string format, params object[] args) => Write(LogType.Log, string.Format(format, args), string.Empty);
        public static void LogWarning(object message) => Write(LogType.Warning, Text(message), string.Empty);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, Text(message), string.Empty);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args), string.Empty);
        public static void LogError(object message) => Write(LogType.Error, Text(message), string.Empty);
        public static void LogError(object message, Object context) => Write(LogType.Error, Text(message), string.Empty);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args), string.Empty);
        public static void LogException(Exception exception) => Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
        public static void LogException(Exception exception, Object context) => LogException(exception);

        /// <summary>
        /// Always checked here; Unity compiles Debug.Assert calls in only where UNITY_ASSERTIONS is
        /// defined.
        /// </summary>
        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write(LogType.Assert, "Assertion failed", string.Empty);
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                Write(LogType.Assert, Text(message), string.Empty);
            }
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true)
        {
        }

        public static void Break()
        {
        }
    }
}
