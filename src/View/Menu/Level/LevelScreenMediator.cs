/*
 * Fills the level info panel from the current level and the player's result for it, and refreshes
 * it on every LevelChange dispatch. The Garage event loads the garage and destroys the screen.
 * Next starts the level directly, or first opens control selection when no control type is set,
 * the same choice a click on a selected marker makes.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using UnityEngine;
using SmartLocalization;

using Assets.Scripts.Event;
using Assets.Scripts.Enum;

namespace Assets.Scripts.View.Menu.Level
{
    public class LevelScreenMediator : EventMediator
    {
        [Inject]
        public LevelScreenView view { get; set; }

        [Inject]
        public Model.IPlayerModel playerModel { get; set; }

        [Inject]
        public Model.Message.IMessageModel messageModel { get; set; }

        [Inject]
        public Model.ILevelModel levelModel { get; set; }

        [Inject]
        public Service.BackEnd.IBackEndService backEndService { get; set; }

        [Inject]
        public Model.IScreenModel screenModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(LevelScreenEvent.Garage, OnGarage);
            view.dispatcher.AddListener(GarageScreenEvent.Next, OnNext);
            dispatcher.AddListener(GameEvent.LevelChange, OnLevelChange);
            // Called once directly so the panel is filled before any LevelChange arrives.
            OnLevelChange();
        }

        private void OnLevelChange()
        {
            view.BestTime = levelModel.CurrentLevel.BestTime;
            // Results is read at CurrentLevelIndex - 1; a level with no result hides the "your
            // time" row, and the YourTime setter shows it again.
            if (playerModel.Results.Count >= levelModel.CurrentLevelIndex)
            {
                view.YourTime = playerModel.Results[levelModel.CurrentLevelIndex - 1].ElapsedTime;
            }
            else
            {
                view.Hide();
            }
            view.Level = levelModel.CurrentLevelIndex;

            // Coin counts come straight from the current level's data, not from the player's
            // result.
            view.BonusCountLabel.text = levelModel.CurrentLevel.PerfectBonusCoinCount.ToString();
            view.CoinCountLabel.text = levelModel.CurrentLevel.CollectableCoinCount.ToString();
            view.SuccessCountLabel.text = levelModel.CurrentLevel.SuccessCoinCount.ToString();
        }

        private void OnGarage(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.LoadGarage);
            Destroy(gameObject);
        }

        private void OnSettings(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SettingsScreen);

            Destroy(gameObject);
        }

        private void OnNext(IEvent payload)
        {
            if (playerModel.Settings.ControlTypeSelected)
            {
                dispatcher.Dispatch(GameEvent.LoadLevel);
            }
            else
            {
                // Sets FirstLevel on the screen model before opening control selection.
                screenModel.FirstLevel = true;
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SelectControlScreen);
            }
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(LevelScreenEvent.Garage, OnGarage);
            dispatcher.RemoveListener(GameEvent.LevelChange, OnLevelChange);
            view.dispatcher.RemoveListener(GarageScreenEvent.Next, OnNext);
            view.dispatcher.RemoveListener(GarageScreenEvent.Settings, OnSettings);
        }
    }
}
