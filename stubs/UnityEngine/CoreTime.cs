// Plain stand-in for the Unity engine: Time (one frame = 1/30 s of simulated time) and Input (set by the host).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal const float FrameTime = 1f / 30f;
        internal static double s_Time, s_Real, s_FixedAcc;
        internal static float s_Delta, s_Unscaled, s_TimeScale = 1f, s_FixedDelta = 0.02f;
        internal static int s_Frames;

        public static float deltaTime => Engine.InFixed ? s_FixedDelta : s_Delta;
        public static float unscaledDeltaTime => s_Unscaled;
        public static float fixedDeltaTime { get => s_FixedDelta; set => s_FixedDelta = value; }
        public static float time => (float)s_Time;
        public static float realtimeSinceStartup => (float)s_Real;
        public static int frameCount => s_Frames;
        public static float timeScale { get => s_TimeScale; set => s_TimeScale = value < 0 ? 0 : value; }

        /// <summary>
        /// Every frame advances by exactly FrameTime, so realtimeSinceStartup and unscaledDeltaTime
        /// follow simulated frames, not the wall clock as in Unity.
        /// </summary>
        internal static void Advance()
        {
            s_Frames++;
            s_Unscaled = FrameTime;
            s_Delta = FrameTime * s_TimeScale;
            s_Time += s_Delta;
            s_Real += FrameTime;
        }

        internal static void Reset()
        {
            s_Time = s_Real = s_FixedAcc = 0; s_Delta = s_Unscaled = 0; s_TimeScale = 1f; s_FixedDelta = 0.02f; s_Frames = 0;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>(), s_Prev = new HashSet<KeyCode>();
        internal static string s_Text = "";
        internal static bool s_MouseWas;

        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        /// <summary>
        /// Because EndFrame empties s_Down, a key reads as held only in the frame it was set,
        /// unlike Unity, where GetKey stays true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Prev.Contains(key) && !s_Down.Contains(key);
        public static bool anyKeyDown => s_Down.Count > 0 || s_Text.Length > 0 || GetMouseButtonDown(0);
        public static string inputString => s_Text;
        public static Vector3 acceleration => EngineHost.Acceleration;
        public static Vector3 mousePosition => EngineHost.MousePosition;
        /// <summary>
        /// Only button 0 is modelled, so any other button always gives false.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && EngineHost.MouseButton;
        public static bool GetMouseButtonDown(int button) => button == 0 && EngineHost.MouseButton && !s_MouseWas;

        internal static void EndFrame()
        {
            s_Prev.Clear(); s_Prev.UnionWith(s_Down); s_Down.Clear();
            s_Text = "";
            s_MouseWas = EngineHost.MouseButton;
        }

        internal static void Reset() { s_Down.Clear(); s_Prev.Clear(); s_Text = ""; s_MouseWas = false; }
    }
}
