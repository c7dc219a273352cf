/*
 * One level button: it shows the level number, lock icon, stars and a highlight colour, and
 * reports clicks. Setting Index updates the label and dispatches ReadyEvent so the mediator can
 * set the other properties. A click dispatches ResultEvent with the index, or SoundEvent with an
 * invalid-click sound while the lock icon is visible.
 */
#region

using Assets.Scripts.Enum;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// The GetComponent calls for Button and Image below depend on these required components.
    /// </summary>
    [RequireComponent(typeof (Button))]
    [RequireComponent(typeof (Image))]
    public class LevelButtonView : EventView
    {
        #region Public & internal variables

        internal const string ResultEvent = "RESULT_EVENT";
        internal const string ReadyEvent = "READY_EVENT";
        internal const string SoundEvent = "SOUND_EVENT";

        public GameObject LockIcon;
        public Transform StarContainer;
        public Text NameLabel;
        public Color SelectedColor;
        public Color NormalColor;

        #endregion

        #region Private variables

        private int _index;

        #endregion

        #region Public methods & properties

        public int StarCount
        {
            set
            {
                // Stars are enabled in child order: with value 2 and three stars, the first two
                // show and the third hides; 0 hides them all.
                int j = 1;
                foreach (Transform star in StarContainer)
                {
                    star.gameObject.SetActive(j <= value);
                    j++;
                }
            }
        }

        public int Index
        {
            get { return _index; }
            set
            {
                NameLabel.text = value.ToString();
                _index = value;
                // ReadyEvent fires on every set, even when the value is unchanged.
                dispatcher.Dispatch(ReadyEvent);
            }
        }

        public bool Selected
        {
            set
            {
                // A selected button takes the selected colour and cannot be clicked again;
                // clearing it restores the normal colour and clicks.
                if (value)
                {
                    GetComponent<Image>().color = SelectedColor;
                    GetComponent<Button>().interactable = false;
                }
                else
                {
                    GetComponent<Image>().color = NormalColor;
                    GetComponent<Button>().interactable = true;
                }
            }
        }

        public bool IsLocked
        {
            set
            {
                if (value)
                {
                    LockIcon.SetActive(true);
                    StarContainer.parent.gameObject.SetActive(false);
                }
                else
                {
                    LockIcon.SetActive(false);
                    StarContainer.parent.gameObject.SetActive(true);
                }

                // Both branches reset the colour to normal, so a caller wanting the highlight must
                // set Selected after IsLocked.
                GetComponent<Image>().color = NormalColor;
            }
        }

        public void OnLevelSelect()
        {
            // The lock icon's active state serves as the lock flag; no separate field is kept.
            if (LockIcon.activeSelf)
            {
                dispatcher.Dispatch(SoundEvent, AudioClipType.InvalidClick);
                return;
            }

            dispatcher.Dispatch(ResultEvent, _index);
        }

        #endregion
    }
}
