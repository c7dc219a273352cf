/*
 * View for the settings screen that exposes the volume slider, an uppercase language label and a
 * control type preview, and turns clicks, slider moves and Escape into events for its mediator.
 * The left and right buttons pass 1 for Next and anything else for Previous.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
using ControlType = Assets.Scripts.Enum.ControlType;

namespace Assets.Scripts.View.Base
{
    public class SettingsScreenView : EventView
    {
        internal const string CloseEvent = "CLOSE_EVENT";
        internal const string VolumeEvent = "VOLUME_EVENT";
        internal const string LanguageEvent = "LANGUAGE_EVENT";
        internal const string ControllerEvent = "CONTROLLER_EVENT";
        /// <summary>
        /// Short codes match the (short) casts the mediator uses when unboxing payloads.
        /// </summary>
        internal const short Next = 1;
        internal const short Previous = 2;
        internal const short SensitivityChange = 3;
        internal const short SpeedChange = 4;

        public Slider VolumeSlider;
        public Text VolumeLabel;
        public Text LanguageLabel;
        public RectTransform ControlTypeContainer;

        private GameObject _typeObject;

        /// <summary>
        /// The volume label shows two decimals, e.g. 0.8 as 0.80.
        /// </summary>
        private string labelPrecision = "0.00";

        public ControlType ControllerType
        {
            set
            {
                if (_typeObject != null)
                    Destroy(_typeObject);

                // Loads the preview named from the enum value, e.g. ControllerTypeA; the old
                // preview is destroyed first, so a missing prefab leaves the container empty.
                var prefab = Resources.Load<GameObject>("ControllerType" + value);

                if (prefab == null)
                    return;

                _typeObject = Instantiate(prefab);
                _typeObject.transform.SetParent(ControlTypeContainer, false);
                _typeObject.transform.localScale = Vector3.one;
            }
        }

        public float Volume
        {
            get { return VolumeSlider.value; }
            set
            {
                VolumeSlider.value = value;
                VolumeLabel.text = VolumeSlider.value.ToString(labelPrecision);
            }
        }

        public string Language
        {
            // Native names are shown uppercased, e.g. English becomes ENGLISH.
            set { LanguageLabel.text = value.ToUpper(); }
        }

        public void OnCloseClick()
        {
            dispatcher.Dispatch(CloseEvent);
        }


        public void OnLanguageClick(int value)
        {
            dispatcher.Dispatch(LanguageEvent, value == 1 ? Next : Previous);
        }

        public void OnControllerTypeClick(int value)
        {
            dispatcher.Dispatch(ControllerEvent, value == 1 ? Next : Previous);
        }

        public void OnVolumeChange(float value)
        {
            // No payload is sent; the mediator reads Volume from the slider itself.
            dispatcher.Dispatch(VolumeEvent);
            VolumeLabel.text = VolumeSlider.value.ToString(labelPrecision);
        }

        [UsedImplicitly]
        private void Update()
        {
            // Escape behaves like the close button, which saves in the mediator.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(CloseEvent);
            }
        }
    }
}
