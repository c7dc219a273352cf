/*
 * Fills the success screen from the last result, then lets SuccessScreenView play its staged
 * reveal while the buttons stay disabled. The view reports each stage and every button press
 * through one ResultEvent. Sound codes only play audio, Completed schedules Complete one second
 * later, and navigation codes dispatch a level, garage or screen change and then destroy the
 * screen. Complete chooses between the final-level alert, the rate-us panel, a one-time
 * interstitial, or simply enabling the buttons. _interactive is cleared while an ad runs, so no
 * result is handled until AdClosed.
 */
namespace Assets.Scripts.View.End
{
    using System;
    using Assets.Scripts.Config;
    using Assets.Scripts.Enum;
    using Assets.Scripts.Event;
    using Assets.Scripts.Model;
    using Assets.Scripts.Service;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class SuccessScreenMediator : EventMediator
    {
        /// <summary>
        /// Gates OnResult; it becomes false from AdOpening or from Complete's ad branch, and stays
        /// false until AdClosed.
        /// </summary>
        private bool _interactive = true;

        [Inject]
        public SuccessScreenView view { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IAdService adService { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(SuccessScreenView.ResultEvent, OnResult);
            dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);
            dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
            dispatcher.AddListener(ScreenEvent.RateUsClosed, OnRateUsClosed);

            // The label uses only the minute, second and millisecond components: 75.5 seconds
            // shows as 01:15.500, and 3675 seconds also shows as 01:15.000 because the hours are
            // dropped.
            var ts = TimeSpan.FromSeconds(gameModel.LastResult.ElapsedTime);

            view.Time = string.Format("{0:D2}:{1:D2}.{2:D3}", ts.Minutes,ts.Seconds, ts.Milliseconds);
            // Set before StartAnimation, so the earned stars are queued ahead of the labels and
            // animate first.
            view.StarCount = gameModel.LastResult.StarCount;
            view.CollectedCoin = gameModel.LastResult.CollectedCoin;
            view.BonusCoin = gameModel.LastResult.BonusCoin;
            view.TotalCoin = gameModel.LastResult.TotalCoin;
            view.Title = SmartLocalization.LanguageManager.Instance.GetTextValue("Level") + " " + gameModel.LastResult.Index;
            view.CollectedCoinLabel.PostText = "/" + levelModel.CurrentLevel.CollectableCoinCount;
            view.BonusCoinLabel.EndColor = view.NoBonusColor;
            
            if (gameModel.LastResult.BonusCoin == 0)
            {
                view.BonusCoinLabel.ChangeColor = true;
            }

            view.DisableButtons();
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Victory);

            // When the current index equals the level count, Next is hidden, so OnResult's Next
            // branch cannot raise the index past that count.
            if (levelModel.CurrentLevelIndex == levelModel.LevelList.Count)
            {
                view.NextLevelButton.SetActive(false);
            }

            view.StartAnimation();
        }

        private void OnRateUsClosed(IEvent payload)
        {
            gameObject.SetActive(true);
        }

        private void OnAdClosed()
        {
            _interactive = true;
            view.EnableButtons();
        }

        private void OnAdOpening()
        {
            _interactive = false;
        }

        private void OnResult(IEvent payload)
        {
            // Every code is dropped while an ad is open, including stage reports from the view.
            if (!_interactive)
            {
                return;
            }

            if ((short)payload.data == SuccessScreenView.Next)
            {
                levelModel.CurrentLevelIndex++;
                dispatcher.Dispatch(GameEvent.LoadLevel);
            }
            else if ((short)payload.data == SuccessScreenView.Retry)
            {
                dispatcher.Dispatch(GameEvent.LoadLevel);
            }
            else if ((short)payload.data == SuccessScreenView.Garage)
            {
                dispatcher.Dispatch(GameEvent.LoadGarage);
            }
            else if ((short)payload.data == SuccessScreenView.Upgrade)
            {
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.UpgradeScreen);
            }
            else if ((short)payload.data == SuccessScreenView.PlaySoundSuccess)
            {
                // Sound codes return before Destroy, so the screen stays up; the invalid-click
                // sound marks an empty bonus.
                return;
            }
            else if ((short)payload.data == SuccessScreenView.PlaySoundFail)
            {
                if (gameModel.LastResult.BonusCoin == 0)
                {
                    dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
                }

                return;
            }
            else if ((short)payload.data == SuccessScreenView.Completed)
            {
                dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Warning);
                // Complete runs one second after the warning sound and is called by name, so
                // renaming Complete breaks this call.
                Invoke("Complete", 1);
                return;
            }

            Destroy(gameObject);
        }

        private void Complete()
        {
            if (levelModel.CurrentLevelIndex == levelModel.LevelList.Count)
            {
                screenModel.Icon = "likeIcon";
                screenModel.Title = SmartLocalization.LanguageManager.Instance.GetTextValue("Congrats");
                screenModel.Description = SmartLocalization.LanguageManager.Instance.GetTextValue("GameOver");
                screenModel.ButtonLabel = SmartLocalization.LanguageManager.Instance.GetTextValue("ConfirmButton");
                screenModel.CancelButtonLabel = string.Empty;
                screenModel.ClearCallbacks();
                dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.AlertPanel);
                view.EnableButtons();
                return;
            }
            else if (playerModel.Settings.ShowRateUs && gameModel.LastResult.Index % GameConfig.ShowRateUsPanelAfterEveryLevel == 0)
            {
                if (!screenModel.RateUsAdviced)
                {
                    screenModel.ShowSuccessAd = false;
                    dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.RateUsPanel);
                    view.EnableButtons();
                    // The screen hides behind the rate-us panel; OnRateUsClosed shows it again.
                    gameObject.SetActive(false);
                    return;
                }
            }
            else if (screenModel.ShowSuccessAd)
            {
                // The buttons stay disabled here; OnAdClosed re-enables them and restores
                // _interactive.
                _interactive = false;
                screenModel.ShowSuccessAd = false;
                adService.ShowInterstitial(AdShowType.Now);
                return;
            }

            view.EnableButtons();
        }

        public override void OnRemove()
        {
            // Dispose sets the view's animation list to null, so nothing may call StartAnimation
            // or NextAnimation after removal.
            view.Dispose();
            view.dispatcher.RemoveListener(SuccessScreenView.ResultEvent, OnResult);
            dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);
            dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
            dispatcher.RemoveListener(ScreenEvent.RateUsClosed, OnRateUsClosed);
        }
    }
}
