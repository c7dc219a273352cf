using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Util
{
    /// <summary>
    /// Counts its Text up from zero to Value (followed by PostText) when played, optionally
    /// turning to EndColor, then asks the parent screen for its next animation.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class ScoreText : MonoBehaviour
    {
        public int Value;
        public string PostText = "";
        public bool ChangeColor;
        public Color EndColor = Color.white;
        public float Duration = 1f;

        private float _time;
        private bool _playing;

        public void Play()
        {
            _time = 0f;
            _playing = true;
            Show(0);
        }

        private void Show(int value)
        {
            GetComponent<Text>().text = value + PostText;
        }

        private void Update()
        {
            if (!_playing) return;
            _time += Time.unscaledDeltaTime;
            if (_time < Duration)
            {
                Show((int)(Value * _time / Duration));
                return;
            }
            _playing = false;
            Show(Value);
            if (ChangeColor) GetComponent<Text>().color = EndColor;
            SendMessageUpwards("NextAnimation", SendMessageOptions.DontRequireReceiver);
        }
    }
}
