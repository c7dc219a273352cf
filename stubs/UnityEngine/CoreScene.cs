// Plain stand-in for the Unity engine: SceneManager runs scene builders the host registered (at the start of the next frame, as Unity loads).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action<string>> Builders = new Dictionary<string, Action<string>>();
        internal static readonly List<(string name, LoadSceneMode mode)> Pending = new List<(string, LoadSceneMode)>();
        internal static readonly HashSet<string> Loaded = new HashSet<string>();

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (sceneName == null || !Builders.ContainsKey(sceneName))
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
            else Pending.Add((sceneName, mode));
        }

        public static bool UnloadScene(string sceneName)
        {
            Pending.RemoveAll(p => p.name == sceneName);
            var roots = Engine.RootObjects().Where(r => r.m_Scene == sceneName).ToArray();
            foreach (var r in roots) Engine.DestroyNow(r);
            return Loaded.Remove(sceneName) || roots.Length > 0;
        }

        internal static void ProcessPending()
        {
            while (Pending.Count > 0)
            {
                var (name, mode) = Pending[0];
                Pending.RemoveAt(0);
                if (mode == LoadSceneMode.Single)
                {
                    foreach (var r in Engine.RootObjects().Where(r => r.m_Scene != Engine.DontDestroyScene).ToArray()) Engine.DestroyNow(r);
                    Loaded.Clear();
                }
                var prev = Engine.ActiveScene;
                Engine.ActiveScene = name;
                // Scene content comes from the builder the host registered under that name, called
                // with the name, rather than from a built scene file as in Unity.
                try { Builders[name](name); }
                catch (Exception e) { Debug.LogException(e); }
                finally { if (mode == LoadSceneMode.Additive) Engine.ActiveScene = prev; }
                Loaded.Add(name);
            }
        }

        internal static void Reset() { Builders.Clear(); Pending.Clear(); Loaded.Clear(); }
    }
}
