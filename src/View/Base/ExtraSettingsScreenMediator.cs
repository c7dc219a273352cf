/*
 * Mediates a tuning screen that edits steering, tire and accelerometer values in GameConfig and
 * offers player-data actions. The view raises Close, Reset and Update events, and each Update
 * carries a short code that picks one action. Close stores the two angles in PlayerPrefs before
 * returning to the previous screen and destroying itself.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Base
{
    public class ExtraSettingsScreenMediator : EventMediator
    {
        [Inject]
        public ExtraSettingsScreenView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(ExtraSettingsScreenView.CloseEvent, OnClose);
            view.dispatcher.AddListener(ExtraSettingsScreenView.ResetEvent, OnReset);
            view.dispatcher.AddListener(ExtraSettingsScreenView.UpdateEvent, OnUpdate);

            // Seeds the sliders from the current GameConfig values, so the screen opens on the
            // active tuning.
            view.SteeringAngle = GameConfig.SteerMaxAngle;
            view.TireAngle = GameConfig.TireMaxAngle;
            view.Sensitivity = GameConfig.AccelerometerSensitivity;
        }

        private void OnReset(IEvent payload)
        {
            // Wipes every PlayerPrefs key first, then rebuilds a starting profile of level 1, the
            // initial coin amount and vehicle 1, which is saved before the garage loads.
            PlayerPrefs.DeleteAll();
            playerModel.Reset();
            playerModel.LastLevelIndex = 1;
            playerModel.Coin = GameConfig.InitCoinAmount;
            playerModel.AddVehicle(new VehicleStateVo(1));
            dispatcher.Dispatch(GameEvent.SaveGame);
            dispatcher.Dispatch(GameEvent.LoadGarage);
        }

        private void OnUpdate(IEvent payload)
        {
            // The payload is unboxed as short, matching the short constants the view dispatches; a
            // boxed int would fail this cast.
            switch ((short)payload.data)
            {
                case ExtraSettingsScreenView.Steering:
                    GameConfig.SteerMaxAngle = view.SteeringAngle;
                    break;
                case ExtraSettingsScreenView.Tire:
                    GameConfig.TireMaxAngle = view.TireAngle;
                    break;
                case ExtraSettingsScreenView.AccSensitivity:
                    GameConfig.AccelerometerSensitivity = view.Sensitivity;
                    break;
                case ExtraSettingsScreenView.Clear:
                    playerModel.CashOut(playerModel.Coin);
                    break;
                case ExtraSettingsScreenView.ClearFuel:
                    playerModel.ClearFuel(playerModel.SelectedCarId);
                    break;
                case ExtraSettingsScreenView.Cash:
                    playerModel.CashIn(10000);
                    break;
                case ExtraSettingsScreenView.Unlock:
                    // Records a 2-star result for levels 1 through 85 (Index is i + 1), then marks
                    // level 85 as the last reached.
                    for (var i = 0; i < 85; i++)
                    {
                        playerModel.AddResult(new LevelResultVo
                        {
                            CollectedCoin = 24, Index = i + 1, ElapsedTime = 34585, StarCount = 2
                        });
                    }
                    playerModel.LastLevelIndex = 85;
                    break;
            }
        }

        private void OnClose()
        {
            // Writes the steering and tire angles to PlayerPrefs before the screen is destroyed.
            PlayerPrefs.SetFloat("SteerMaxAngle", GameConfig.SteerMaxAngle);
            PlayerPrefs.SetFloat("TireMaxAngle", GameConfig.TireMaxAngle);
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.Back);
            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            // Removes the same three listeners added in OnRegister, so the view's dispatcher holds
            // no callbacks into this destroyed mediator.
            view.dispatcher.RemoveListener(ExtraSettingsScreenView.CloseEvent, OnClose);
            view.dispatcher.RemoveListener(ExtraSettingsScreenView.UpdateEvent, OnUpdate);
            view.dispatcher.RemoveListener(ExtraSettingsScreenView.ResetEvent, OnReset);
        }
    }
}
