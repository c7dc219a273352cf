/*
 * Serializable player settings held in PlayerModel.Settings. PlayerModel.Reset fills them with
 * control A, the device or "en-US" language, volume 1, rate-us shown and the follow camera.
 */
using Assets.Scripts.Enum;
using System;

namespace Assets.Scripts.Model.Vo
{
    [Serializable]
    public class SettingsVo
    {
        public SettingsVo()
        {
            
        }

        public float Volume 
        { 
            get;
            set;
        }

        public bool ShowRateUs 
        { 
            get;
            set;
        }

        /// <summary>
        /// Reset does not set this, so it starts false.
        /// </summary>
        public bool ControlTypeSelected 
        { 
            get;
            set;
        }

        public ControlType ControllerType 
        { 
            get;
            set;
        }

        public CameraMode CameraMode 
        { 
            get;
            set;
        }

        public string Language
        {
            get;
            set;
        }
    }
}
