/*
 * Level selection screen mediator: on register it shows the coin count, works out the number of
 * ten-level pages and opens the page holding the current level. Ad events hide and show the
 * screen, coin changes redraw the count, and the view's ResultEvent codes become audio, level
 * loading, ad or screen-change dispatches. Play, Garage and Settings end by destroying this
 * screen's GameObject; PlaySound and EarnCoin keep it.
 */
#region

using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

#endregion

namespace Assets.Scripts.View.Menu
{
    public class LevelScreenMediator : EventMediator
    {
        #region Public properties

        [Inject]
        public LevelScreenView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public ISceneModel sceneModel { get; set; }

        #endregion

        #region Public methods

        // Use this for initialization
        public override void OnRegister()
        {
            view.dispatcher.AddListener(LevelScreenView.ResultEvent, OnResult);
            dispatcher.AddListener(GameEvent.CoinChanged, OnCoinChanged);
            dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
            dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);

            view.Coin = playerModel.Coin;
            // Pages hold ten levels: 23 levels give CeilToInt(2.3) = 3 pages.
            view.PageCount = Mathf.CeilToInt(levelModel.LevelList.Count/10f);
            // The current level index is 1-based: level 10 gives floor(9/10) = page 0, level 11
            // gives page 1.
            var currentPageIndex = Mathf.FloorToInt((levelModel.CurrentLevelIndex - 1)/10f);
            view.SetPage(currentPageIndex);
        }

        private void OnAdOpening(IEvent payload)
        {
            gameObject.SetActive(false);
        }

        private void OnAdClosed()
        {
            gameObject.SetActive(true);
        }

        private void OnCoinChanged()
        {
            view.Coin = playerModel.Coin;
        }

        private void OnResult(IEvent payload)
        {
            // A click sound is played for every code, including PlaySound, which the view sends
            // from its page arrows and which needs nothing more.
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            switch ((short) payload.data)
            {
                // Play sound
                case LevelScreenView.PlaySound:
                    return;
                // Play
                case LevelScreenView.Play:
                    // Playing goes through the control selection screen while no control type has
                    // been chosen.
                    if (playerModel.Settings.ControlTypeSelected)
                    {
                        dispatcher.Dispatch(GameEvent.LoadLevel);
                    } else
                    {
                        dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SelectControlScreen);
                    }
                    break;
                // Earn coin
                case LevelScreenView.EarnCoin:
                    dispatcher.Dispatch(AdEvent.ShowRewardedAd);
                    return;
                // Garage
                case LevelScreenView.Garage:
                    // Switches straight to the garage screen when its scene is already loaded,
                    // otherwise asks for the garage to be loaded.
                    if (sceneModel.GarageLoaded)
                    {
                        dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.GarageScreen);
                    } else
                    {
                        dispatcher.Dispatch(GameEvent.LoadGarage);
                    }
                    break;
                // Settings
                case LevelScreenView.Settings:
                    dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SettingsScreen);
                    break;
            }

            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            // Removes the four listeners added in OnRegister.
            view.dispatcher.RemoveListener(LevelScreenView.ResultEvent, OnResult);
            dispatcher.RemoveListener(GameEvent.CoinChanged, OnCoinChanged);
            dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
            dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);
        }

        #endregion
    }
}
