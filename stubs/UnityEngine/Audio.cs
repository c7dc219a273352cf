// Plain stand-in for the Unity engine: audio. Nothing sounds; Play and Stop are recorded on the console.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Debug.Log("AudioSource " + Path() + " Play"); }
        public void Stop() { isPlaying = false; Debug.Log("AudioSource " + Path() + " Stop"); }

        string Path()
        {
            string p = name;
            for (var t = transform?.parent; t != null; t = t.parent) p = t.name + "/" + p;
            return p;
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
