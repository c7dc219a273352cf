// Plain stand-in for the Unity engine: Resources.Load from files under EngineHost.ResourcesRoot
// (text assets; prefabs in the plain text format of CorePrefab.cs; other asset types only if a file exists).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this("") { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public string text => Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF');
        public byte[] bytes => m_Bytes;
        public override string ToString() => text;
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> s_Cache = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            var files = Files(path);
            string prefab = files.FirstOrDefault(f => f.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase));
            bool wantsPrefab = type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (prefab != null && wantsPrefab)
            {
                if (!s_Cache.TryGetValue((prefab, typeof(GameObject)), out var t) || !t)
                    s_Cache[(prefab, typeof(GameObject))] = t = PrefabParser.Parse(prefab);
                return type == typeof(Component) || type.IsSubclassOf(typeof(Component)) ? ((GameObject)t).GetComponent(type) : t;
            }
            string file = files.FirstOrDefault(f => f != prefab);
            if (file == null || wantsPrefab && type != typeof(Object)) return null;
            if (s_Cache.TryGetValue((file, type), out var o) && o) return o;
            if (type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset(File.ReadAllBytes(file));
            else if (!type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null) o = (Object)Activator.CreateInstance(type);
            else return null;
            o.name = Path.GetFileNameWithoutExtension(file);
            return s_Cache[(file, type)] = o;
        }

        static string[] Files(string path)
        {
            var full = Path.Combine(EngineHost.ResourcesRoot, path.Replace('\\', '/'));
            var dir = Path.GetDirectoryName(full);
            var last = Path.GetFileName(full);
            if (string.IsNullOrEmpty(last) || !Directory.Exists(dir)) return Array.Empty<string>();
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == last && !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Nothing is freed and the returned operation is created immediately, whereas Unity
        /// unloads unreferenced assets asynchronously.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        internal static void Reset() => s_Cache.Clear();
    }
}
