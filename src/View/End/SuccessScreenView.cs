/*
 * Holds the success screen's widgets and reveals them in a fixed sequence: stars first, then the
 * title, time, collected, bonus and total rows, each icon before its label. NextAnimation advances
 * one step per call. It plays an Animation if the object has one, or otherwise counts up a
 * ScoreText, and reports through ResultEvent with short codes that SuccessScreenMediator
 * interprets. When the list is exhausted it reports Completed.
 */
namespace Assets.Scripts.View.End
{
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Scripts.Util;
    using strange.extensions.mediation.impl;
    using UnityEngine;
    using UnityEngine.UI;

    public class SuccessScreenView : EventView
    {
        internal const string ResultEvent = "RESULT_EVENT";
        internal const short Retry = 0;
        internal const short Next = 1;
        internal const short Garage = 2;
        internal const short Upgrade = 4;
        internal const short Completed = 5;
        internal const short PlaySoundSuccess = 6;
        internal const short PlaySoundFail = 7;

        public Transform StarContainer;
        public GameObject TimeIcon;
        public GameObject CollectedCoinIcon;
        public GameObject TotalCoinIcon;
        public GameObject BonusCoinIcon;
        public GameObject Buttons;
        public GameObject NextLevelButton;
        public Color NoBonusColor;

        public Text TitleLabel;
        public Text TimeLabel;
        public ScoreText TotalCoinLabel;
        public ScoreText CollectedCoinLabel;
        public ScoreText BonusCoinLabel;

        /// <summary>
        /// Queue of objects to reveal; StarCount fills it before StartAnimation appends the fixed
        /// widgets, and Dispose sets it to null.
        /// </summary>
        private List<GameObject> _animObjectList = new List<GameObject>();
        /// <summary>
        /// Starts at -1 so the first NextAnimation call plays index 0.
        /// </summary>
        private int _animIndex = -1;

        /// <summary>
        /// Adds the first value children of StarContainer in hierarchy order: with three stars and
        /// a value of 2, stars one and two are queued. A value of 0 or below queues none, and a
        /// value above the child count queues them all.
        /// </summary>
        public int StarCount
        {
            set
            {
                var count = 1;

                var starList = StarContainer.Cast<Transform>().ToList();

                foreach (var star in starList)
                {
                    if (count++ <= value)
                    {
                        _animObjectList.Add(star.gameObject);
                    }
                }
            }
        }

        public void DisableButtons()
        {
            // Every direct child of Buttons is expected to carry a Button component; the loop
            // relies on it.
            var buttonList = Buttons.transform.Cast<Transform>().ToList();

            foreach (var b in buttonList)
            {
                b.gameObject.GetComponent<Button>().interactable = false;
            }
        }

        public void EnableButtons()
        {
            var buttonList = Buttons.transform.Cast<Transform>().ToList();

            foreach (var b in buttonList)
            {
                b.gameObject.GetComponent<Button>().interactable = true;
            }
        }

        public void NextAnimation()
        {
            _animIndex++;

            // Past the end of the list the sequence is over, and Completed is sent instead.
            if (_animObjectList.Count > _animIndex)
            {
                var animation = _animObjectList[_animIndex].GetComponent<Animation>();

                if (animation)
                {
                    animation.Play();
                }
                else
                {
                    var scoreText = _animObjectList[_animIndex].GetComponent<ScoreText>();

                    // An object with neither component ends this call without a report, so the
                    // sequence waits for the next call.
                    if (!scoreText)
                    {
                        return;
                    }

                    // The sound code is sent before the count starts. The object named BonusLabel
                    // gets PlaySoundFail, which SuccessScreenMediator turns into a sound only when
                    // the bonus is zero, and every other label gets PlaySoundSuccess.
                    dispatcher.Dispatch(ResultEvent, scoreText.name == "BonusLabel" ? PlaySoundFail : PlaySoundSuccess);
                    
                    scoreText.Play();
                }
            }
            else
            {
                dispatcher.Dispatch(ResultEvent, Completed);
            }
        }

        public void StartAnimation()
        {
            // Appended after any stars already queued, so the stars lead the reveal.
            _animObjectList.Add(TitleLabel.gameObject);
            _animObjectList.Add(TimeIcon);
            _animObjectList.Add(CollectedCoinIcon);
            _animObjectList.Add(CollectedCoinLabel.gameObject);
            _animObjectList.Add(BonusCoinIcon);
            _animObjectList.Add(BonusCoinLabel.gameObject);
            _animObjectList.Add(TotalCoinIcon);
            _animObjectList.Add(TotalCoinLabel.gameObject);

            NextAnimation();
        }

        public void Dispose()
        {
            _animObjectList.Clear();
            _animObjectList = null;
        }

        #region Properties

        public string Title
        {
            set
            {
                TitleLabel.text = value;
            }
        }

        public string Time
        {
            set
            {
                TimeLabel.text = value;
            }
        }

        public int TotalCoin
        {
            set
            {
                TotalCoinLabel.Value = value;
            }
        }

        public int CollectedCoin
        {
            set
            {
                CollectedCoinLabel.Value = value;
            }
        }

        public int BonusCoin
        {
            set
            {
                BonusCoinLabel.Value = value;
            }
        }

        #endregion Properties

        #region OnClickMethods

        public void OnNextClick()
        {
            dispatcher.Dispatch(ResultEvent, Next);
        }

        public void OnRetryClick()
        {
            dispatcher.Dispatch(ResultEvent, Retry);
        }

        public void OnMenuMenuClick()
        {
            dispatcher.Dispatch(ResultEvent, Garage);
        }

        public void OnUpgradeClick()
        {
            dispatcher.Dispatch(ResultEvent, Upgrade);
        }

        #endregion OnClickMethods
    }
}
