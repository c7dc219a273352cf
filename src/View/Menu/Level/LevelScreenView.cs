/*
 * Level info panel. Setters format the best time, the player's time and the level number into
 * labels; the Garage and Next buttons and the Escape key dispatch events for LevelScreenMediator.
 * Hide and Show toggle the whole "your time" row.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using UnityEngine;
using SmartLocalization;
using System;
using JetBrains.Annotations;

using Assets.Scripts.Event;
using Assets.Scripts.Enum;

namespace Assets.Scripts.View.Menu.Level
{
    public class LevelScreenView : EventView
    {
        public Text LevelLabel;
        public Text BestTimeLabel;
        public Text YourTimeLabel;
        public Text CoinCountLabel;
        public Text BonusCountLabel;
        public Text SuccessCountLabel;

        private TimeSpan _timespan = new TimeSpan();

        public float BestTime
        {
            set
            {
                BestTimeLabel.text = ToTime(value);
            }
        }

        private string ToTime(float value)
        {
            // 75.5 seconds gives 01:15.500; Minutes drops whole hours, so 3700 seconds shows
            // 01:40.000.
            _timespan = TimeSpan.FromSeconds(value);
            return string.Format("{0:D2}:{1:D2}.{2:D3}", _timespan.Minutes, _timespan.Seconds, _timespan.Milliseconds);
        }

        public float YourTime
        {
            set
            {
                Show();
                YourTimeLabel.text = ToTime(value);
            }
        }

        public int Level
        {
            set
            {
                // Prefixes the number with the localized "Level" text from LanguageManager.
                LevelLabel.text = LanguageManager.Instance.GetTextValue("Level") + " " + value;
            }
        }

        public void OnGarageClick()
        {
            dispatcher.Dispatch(LevelScreenEvent.Garage);
        }

        public void OnNextClick()
        {
            dispatcher.Dispatch(GarageScreenEvent.Next);
        }

        [UsedImplicitly]
        private void Update()
        {
            // Escape acts like the garage button.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(LevelScreenEvent.Garage);
            }
        }

        public void Hide()
        {
            // Toggles the label's parent so the whole row disappears, not only the text.
            YourTimeLabel.transform.parent.gameObject.SetActive(false);
        }

        public void Show()
        {
            YourTimeLabel.transform.parent.gameObject.SetActive(true);
        }
    }
}
