/*
 * Level screen view: it pages through levels ten at a time by renumbering the level buttons under
 * ContentContainer, and turns button clicks and the Escape key into ResultEvent codes. The page
 * arrows wrap around at both ends and dispatch PlaySound so the mediator plays a click.
 */
#region

using System;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Assets.Scripts.View.Menu
{
    public class LevelScreenView : EventView
    {
        #region Public & internal variables

        internal const string ResultEvent = "RESULT_EVENT";
        internal const short Garage = 0;
        internal const short Play = 1;
        internal const short EarnCoin = 2;
        internal const short Settings = 3;
        internal const short PlaySound = 4;

        public Text CoinLabel;
        public RectTransform ContentContainer;
        public Color ActiveColor;
        public Color PassiveColor;

        private int pageIndex;

        #endregion

        #region  Public methods && properties

        /// <summary>
        /// Set by the mediator before the first SetPage; the arrow handlers wrap with it.
        /// </summary>
        public int PageCount { get; set; }

        public void SetPage(int index)
        {
            pageIndex = index;

            // Children are numbered from start + 1 in order: page 2 gives 21, 22 and so on. Each
            // child needs a LevelButtonView, and setting its Index makes that button refresh
            // itself.
            var start = pageIndex*10;

            foreach (Transform child in ContentContainer.transform)
            {
                child.gameObject.GetComponent<LevelButtonView>().Index = start + 1;
                start++;
            }
        }

        public int Coin
        {
            set { CoinLabel.text = value.ToString(); }
        }

        public void OnPreClick()
        {
            dispatcher.Dispatch(ResultEvent, PlaySound);
            var number = pageIndex;
            number--;

            // From the first page, Previous wraps to the last: with 3 pages, page 0 goes to page
            // 2.
            if (number < 0)
            {
                number = PageCount - 1;
            }

            SetPage(number);
        }

        public void OnNextClick()
        {
            dispatcher.Dispatch(ResultEvent, PlaySound);

            var number = pageIndex;
            number++;

            // Past the last page, Next wraps back to page 0: with 3 pages, page 2 goes to page 0.
            if (PageCount == number)
            {
                number = 0;
            }

            SetPage(number);
        }

        public void OnSettingsClick()
        {
            dispatcher.Dispatch(ResultEvent, Settings);
        }

        public void OnPlayClick()
        {
            dispatcher.Dispatch(ResultEvent, Play);
        }

        public void OnGarageClick()
        {
            dispatcher.Dispatch(ResultEvent, Garage);
        }

        public void OnEarnCoinClick()
        {
            dispatcher.Dispatch(ResultEvent, EarnCoin);
        }

        [UsedImplicitly]
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape acts as the Garage button.
                dispatcher.Dispatch(ResultEvent, Garage);
            }
        }

        #endregion
    }
}
