// Plain stand-in for the Unity engine: Application (Quit/OpenURL print what they do), Debug (console + logMessageReceived).
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>
        /// Both values are fixed in this stub, while Unity reports the identifier and version set
        /// in the build's player settings.
        /// </summary>
        public static string bundleIdentifier => "com.example.racing";
        public static string version => "1.0";
        public static int targetFrameRate { get; set; } = -1;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static NetworkReachability internetReachability => EngineHost.Reachability;
        /// <summary>
        /// Neither call exits or opens anything here; Unity quits the player and opens the URL in
        /// the browser.
        /// </summary>
        public static void Quit() => Console.WriteLine("Application.Quit");
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);

        internal static void Raise(string condition, string stackTrace, LogType type)
        {
            var h = logMessageReceived;
            if (h == null) return;
            foreach (LogCallback d in h.GetInvocationList())
                try { d(condition, stackTrace, type); } catch (Exception e) { Console.WriteLine("Exception in log handler: " + e.Message); }
        }

        internal static void Reset() { logMessageReceived = null; targetFrameRate = -1; }
    }

    public static class Debug
    {
        static void Write(LogType type, string msg, string stack = "")
        {
            Console.WriteLine(type == LogType.Log ? msg : type + ": " + msg);
            if (stack.Length > 0) Console.Error.WriteLine(stack);
            Application.Raise(msg, stack, type);
        }

        static string AsText(object m) => m == null ? "Null" : m.ToString();
        public static void Log(object message) => Write(LogType.Log, AsText(message));
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, AsText(message));
        public static void LogError(object message) => Write(LogType.Error, AsText(message));
        public static void LogException(Exception e) => Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace ?? "");
    }
}
