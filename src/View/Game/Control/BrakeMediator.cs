/*
 * Links the on-screen brake pedal to the car. The view's local Brake events are relayed to the
 * global dispatcher. Each physics step during play, the view's pressed state becomes full or zero
 * brake input on the cached vehicle controller.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using EVP;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Game.Control
{
    public class BrakeMediator : EventMediator
    {
        private VehicleController _controller;

        [Inject]
        public BrakeView view { get; set; }
        [Inject]
        public IVehicleModel vehicleModel { get; set; }
        [Inject]
        public ISceneModel sceneModel { get; set; }
        [Inject]
        public IGameModel gameModel { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);
            view.dispatcher.AddListener(GameEvent.Brake, OnBrake);

            // This picks up a vehicle that already exists when the control appears, since its
            // StartLevel event has then already passed.
            if (vehicleModel.Vehicle != null)
                OnStartLevel();
        }

        private void OnBrake(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.Brake, payload.data);
        }
        private void OnStartLevel()
        {
            // The vehicle is read only when the scene model reports the car as loaded.
            if (sceneModel.CarLoaded)
            {
                _controller = vehicleModel.Vehicle.GetComponent<VehicleController>();
            }
        }
        [JetBrains.Annotations.UsedImplicitly]
        private void FixedUpdate()
        {
            if (gameModel.State != GameState.Playing)
                return;
            if (_controller != null)
            {
                // The value is written every step while playing, so releasing the pedal sets zero;
                // outside play the controller keeps its last value.
                _controller.brakeInput = view.State ? 1f : 0f;
            }
        }
        public override void OnRemove()
        {
            _controller = null;
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
            view.dispatcher.RemoveListener(GameEvent.Brake, OnBrake);
           
        }
    }
}
