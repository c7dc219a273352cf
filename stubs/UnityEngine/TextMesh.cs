// Plain stand-in for the Unity engine: TextMesh, a 3D text label (only what the game calls).
namespace UnityEngine
{
    public class TextMesh : Component
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }
}
