// Plain stand-in for the Unity engine: Gizmos records each draw call into Calls for the host to print.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Gizmos
    {
        public static readonly List<string> Calls = new List<string>();
        public static Color color { get; set; } = Color.white;
        public static void Clear() => Calls.Clear();
        static void Add(string s) => Calls.Add(s + " color=" + color);
        public static void DrawRay(Vector3 from, Vector3 direction) => Add($"DrawRay {from} {direction}");
        public static void DrawWireCube(Vector3 center, Vector3 size) => Add($"DrawWireCube {center} {size}");
        public static void DrawWireSphere(Vector3 center, float radius) => Add($"DrawWireSphere {center} {Fmt.F(radius)}");
    }
}
