/*
 * Slider-and-button view for the tuning screen that exposes slider values as properties and turns
 * each UI callback into a dispatcher event for the mediator. Button and slider handlers share
 * UpdateEvent with a short code naming the action, while close, reset and the Escape key use their
 * own events. Slider labels are kept in step with each slider's current value.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Base
{
    public class ExtraSettingsScreenView : EventView
    {
        internal const string CloseEvent = "CLOSE_EVENT";
        internal const string ResetEvent = "RESET_EVENT";
        internal const string UpdateEvent = "UPDATE_EVENT";

        /// <summary>
        /// Codes are typed short so the boxed payload matches the (short) cast in the mediator's
        /// switch.
        /// </summary>
        internal const short Steering = 0;
        internal const short Tire = 1;
        internal const short Cash = 2;
        internal const short Unlock = 3;
        internal const short AccSensitivity = 4;
        internal const short Clear = 5;
        internal const short ClearFuel = 6;

        public Slider SteeringAngleSlider;
        public Text SteeringAngleLabel;
        public Slider TireAngleSlider;
        public Text TireAngleLabel;
        public Slider SensitivitySlider;
        public Text SensitivityLabel;

        /// <summary>
        /// Angle labels show whole numbers, e.g. 27.6 is shown as 28; sensitivity uses two decimals
        /// instead.
        /// </summary>
        private string labelPrecision = "0";

        public float SteeringAngle
        {
            get { return SteeringAngleSlider.value; }
            set
            {
                SteeringAngleSlider.value = value;
                // Reads back from the slider rather than the argument, so the label shows the
                // value after the slider clamps it to its range.
                SteeringAngleLabel.text = SteeringAngleSlider.value.ToString(labelPrecision);
            }
        }

        public float TireAngle
        {
            get { return TireAngleSlider.value; }
            set
            {
                TireAngleSlider.value = value;
                TireAngleLabel.text = TireAngleSlider.value.ToString(labelPrecision);
            }
        }

        public float Sensitivity
        {
            get { return SensitivitySlider.value; }
            set
            {
                SensitivitySlider.value = value;
                SensitivityLabel.text = SensitivitySlider.value.ToString("0.00");
            }
        }

        public void OnCloseClick()
        {
            dispatcher.Dispatch(CloseEvent);
        }

        public void OnClearClick()
        {
            dispatcher.Dispatch(UpdateEvent, Clear);
        }

        public void OnResetClick()
        {
            dispatcher.Dispatch(ResetEvent);
        }

        public void OnGiveCashClick()
        {
            dispatcher.Dispatch(UpdateEvent, Cash);
        }

        public void OnClearFuelClick()
        {
            dispatcher.Dispatch(UpdateEvent, ClearFuel);
        }

        public void OnUnlockClick()
        {
            dispatcher.Dispatch(UpdateEvent, Unlock);
        }

        public void OnSteeringAngleChange(float value)
        {
            // Dispatches before refreshing the label; the mediator reads the slider value itself,
            // so the float argument is not needed.
            dispatcher.Dispatch(UpdateEvent, Steering);
            SteeringAngleLabel.text = SteeringAngleSlider.value.ToString(labelPrecision);
        }

        public void OnTireAngleChange(float value)
        {
            dispatcher.Dispatch(UpdateEvent, Tire);
            TireAngleLabel.text = TireAngleSlider.value.ToString(labelPrecision);
        }

        public void OnSensitivityChange(float value)
        {
            dispatcher.Dispatch(UpdateEvent, AccSensitivity);
            SensitivityLabel.text = SensitivitySlider.value.ToString("0.00");
        }

        [UsedImplicitly]
        private void Update()
        {
            // Escape closes the screen the same way the close button does.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(CloseEvent);
            }
        }
    }
}
