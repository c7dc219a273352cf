// Plain stand-in for the Unity engine: cameras, renderers, materials, shaders, textures, effects and animation.
// Nothing is drawn; values are stored and calls recorded.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5, m_Aspect = 16f / 9f;
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
        public float aspect { get => m_Aspect; set => m_Aspect = value; }

        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main => Engine.LiveObjects()
            .Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        public static Camera current { get; private set; }
        public static void SetupCurrent(Camera cur) => current = cur;
    }

    public sealed class LensFlare : Behaviour { }

    public class Texture : Object { }
    public sealed class Texture2D : Texture { }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        public static void WarmupAllShaders() { }
        /// <summary>
        /// Any non-null name yields a shader, made once and then cached by name, unlike Unity,
        /// which returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!s_Shaders.TryGetValue(name, out var s)) s_Shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        [SerializeField] Shader m_Shader;
        [SerializeField] Texture m_MainTexture;
        [SerializeField] Color m_Color = Color.white;
        public Material(Shader shader) { m_Shader = shader; name = shader?.name ?? ""; }
        public Material(Material source)
        {
            m_Shader = source.m_Shader; m_MainTexture = source.m_MainTexture; m_Color = source.m_Color; name = source.name;
        }
        public Shader shader { get => m_Shader; set => m_Shader = value; }
        public Texture mainTexture { get => m_MainTexture; set => m_MainTexture = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];
        [SerializeField] Bounds m_Bounds;
        bool m_OwnMaterials;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        // Stored world bounds (set by whoever builds the object).
        public Bounds bounds { get => m_Bounds; set => m_Bounds = value; }
        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }
        // The first read gives the renderer its own copies of its materials.
        public Material[] materials
        {
            get
            {
                // The copies keep the source material's name, whereas Unity appends (Instance) to
                // the names of instanced materials.
                if (!m_OwnMaterials) { m_Materials = m_Materials.Select(m => m == null ? null : new Material(m)).ToArray(); m_OwnMaterials = true; }
                return (Material[])m_Materials.Clone();
            }
            set { m_Materials = (Material[])value.Clone(); m_OwnMaterials = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    // Records what was played.
    public sealed class Animation : Behaviour
    {
        public WrapMode wrapMode;
        public bool isPlaying { get; private set; }
        // The clip's end event: a method called on this object's components when a clip is played (no clips run here).
        public string endEvent;
        public bool Play() { isPlaying = true; if (!string.IsNullOrEmpty(endEvent)) SendMessageUpwards(endEvent, SendMessageOptions.DontRequireReceiver); return true; }
        /// <summary>
        /// The clip name is ignored and true is always returned, unlike Unity, which plays the
        /// named clip and returns false when it cannot.
        /// </summary>
        public bool Play(string animation) => Play();
        public void Stop() => isPlaying = false;
    }

    // Records the parameters set.
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => m_Params[name] = value;
        public bool GetBool(string name) => m_Params.TryGetValue(name, out var v) && v is bool b && b;
    }
}
