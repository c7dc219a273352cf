/*
 * Keeps a UI Text showing the localized string for Key and re-applies it whenever LanguageManager
 * reports a language change. Awake records the original font sizes, fills an empty Key from the
 * object name or else the current text, and subscribes to the change event, which OnDestroy
 * removes. SetTranslation is the single path that writes the text; for Arabic it scales the sizes
 * up once and restores them when another language is loaded.
 */
using ArabicSupport;
using JetBrains.Annotations;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Util
{
    [AddComponentMenu("Dalvenia/Util/Translate")]
    public class Translate : MonoBehaviour
    {
        private Text _text;
        public string Key;
        /// <summary>
        /// Arabic text is enlarged by this factor; e.g. a font size of 20 becomes 30 and a max size
        /// of 40 becomes 60.
        /// </summary>
        private float rate = 1.5f;
        private int size;
        private int minSize;
        private int maxSize;
        /// <summary>
        /// True while the scaled sizes are applied, so repeated Arabic loads don't compound the
        /// scaling and other languages restore the sizes only when needed.
        /// </summary>
        private bool resized;

        [UsedImplicitly]
        private void Awake()
        {
            _text = gameObject.GetComponent<Text>();
            if (_text != null)
            {
                size = _text.fontSize;
                minSize = _text.resizeTextMinSize;
                maxSize = _text.resizeTextMaxSize;
                if (Key == string.Empty)
                    Key = gameObject.name;
                if (Key == string.Empty)
                    Key = _text.text;
                LanguageManager.Instance.OnChangeLanguage += OnLanguageChange;
            }
            SetTranslation();
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            LanguageManager.Instance.OnChangeLanguage -= OnLanguageChange;
        }

        private void OnLanguageChange(LanguageManager manager)
        {
            SetTranslation();
        }

        public void SetKey(string value)
        {
            Key = value;
            SetTranslation();
        }

        private void SetTranslation()
        {
            if (_text == null) return;
            var code = LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;
            if (code == "ar")
            {
                _text.text = ArabicFixer.Fix(LanguageManager.Instance.GetTextValue(Key));
                if (resized) return;
                _text.fontSize = (int)(size * rate);
                _text.resizeTextMaxSize = (int)(maxSize * rate);
                _text.resizeTextMinSize = (int)(minSize * rate);
                resized = true;
            }
            else
            {
                _text.text = LanguageManager.Instance.GetTextValue(Key);
                if (!resized) return;
                _text.fontSize = size;
                _text.resizeTextMaxSize = maxSize;
                _text.resizeTextMinSize = minSize;
                resized = false;
            }
        }
    }
}
