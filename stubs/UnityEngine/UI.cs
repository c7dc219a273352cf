// Plain stand-in for the Unity engine: UI components (Graphic, Text, Image, Button, Slider, Canvas, CanvasScaler,
// RectTransform, Sprite). State sits in serialized fields so Instantiate copies it; nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Sprite : Object { }

    [Serializable]
    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    // Plain stored layout values; rect is sizeDelta around a centered pivot.
    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta, m_OffsetMin, m_OffsetMax;
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 offsetMin { get => m_OffsetMin; set => m_OffsetMin = value; }
        public Vector2 offsetMax { get => m_OffsetMax; set => m_OffsetMax = value; }
        public Rect rect => new Rect(-m_SizeDelta.x / 2, -m_SizeDelta.y / 2, m_SizeDelta.x, m_SizeDelta.y);
    }

    public static class RectTransformUtility
    {
        // No projection here: a screen point is the world point's x and y.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => new Vector2(worldPoint.x, worldPoint.y);
    }

    public sealed class Canvas : Behaviour
    {
        [SerializeField] Camera m_Camera;
        public Camera worldCamera { get => m_Camera; set => m_Camera = value; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] int m_FontSize = 14, m_MinSize = 10, m_MaxSize = 40;
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }
        public int resizeTextMinSize { get => m_MinSize; set => m_MinSize = value; }
        public int resizeTextMaxSize { get => m_MaxSize; set => m_MaxSize = value; }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public void SetNativeSize() { }  // sprites have no pixel size here
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        /// <summary>
        /// onClick is only a stored event: nothing in this stub invokes it, unlike Unity's Button,
        /// which invokes it on a pointer click or a submit.
        /// </summary>
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    // value is clamped to [minValue, maxValue] (rounded when wholeNumbers); a change invokes onValueChanged.
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue, m_MaxValue = 1, m_Value;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public float minValue { get => m_MinValue; set { if (m_MinValue != value) { m_MinValue = value; Set(m_Value); } } }
        public float maxValue { get => m_MaxValue; set { if (m_MaxValue != value) { m_MaxValue = value; Set(m_Value); } } }
        public bool wholeNumbers { get => m_WholeNumbers; set { if (m_WholeNumbers != value) { m_WholeNumbers = value; Set(m_Value); } } }
        public virtual float value { get => m_WholeNumbers ? MathF.Round(m_Value) : m_Value; set => Set(value); }

        void Set(float v)
        {
            v = Mathf.Clamp(v, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = MathF.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            m_OnValueChanged?.Invoke(v);
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        [SerializeField] float m_MatchWidthOrHeight;
        public float matchWidthOrHeight { get => m_MatchWidthOrHeight; set => m_MatchWidthOrHeight = value; }
    }
}
