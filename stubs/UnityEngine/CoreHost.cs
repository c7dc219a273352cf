// Plain stand-in for the Unity engine: EngineHost, the host's handle on the engine (frames, scenes, input, reset). Not a Unity API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static Vector3 Acceleration { get; set; }
        public static NetworkReachability Reachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static Vector3 MousePosition { get; set; }
        public static bool MouseButton { get; set; }
        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static IEnumerable<GameObject> Roots => Engine.RootObjects();

        public static void Frame() => Engine.Frame();
        public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

        public static void RegisterScene(string name, Action<string> build) => SceneManager.Builders[name] = build;

        public static void PressKey(KeyCode key) => Input.s_Down.Add(key);
        public static void TypeText(string text) => Input.s_Text = text ?? "";

        public static string PathOf(GameObject go)
        {
            var parts = new List<string>();
            for (var t = go.transform; t != null; t = t.parent) parts.Insert(0, t.gameObject.name);
            return string.Join("/", parts);
        }

        public static void Reset()
        {
            Engine.DestroyAll();
            Time.Reset();
            Input.Reset();
            SceneManager.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            Application.Reset();
            Acceleration = default; MousePosition = default; MouseButton = false;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }
}
