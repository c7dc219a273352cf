/*
 * Steers the loaded car by device tilt. Each physics step during play, it writes the
 * accelerometer's x reading, divided by a configured sensitivity, into the vehicle controller's
 * steering input. The controller is cached on StartLevel, or at once if a vehicle already exists
 * when this mediator registers.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Config;
using EVP;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Game.Control
{
    public class AccSteerMediator : EventMediator
    {
        private VehicleController _controller;

        [Inject]
        public AccSteerView view { get; set; }
        [Inject]
        public IVehicleModel vehicleModel { get; set; }
        [Inject]
        public IPlayerModel playerModel { get; set; }
        [Inject]
        public ISceneModel sceneModel { get; set; }
        [Inject]
        public IGameModel gameModel { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);

            // This covers controls created after the level started, which would otherwise miss the
            // StartLevel event.
            if (vehicleModel.Vehicle != null)
                OnStartLevel();
        }

        private void OnStartLevel()
        {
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
                // No clamp is applied here; for example, a reading of 0.5 with a sensitivity of 2
                // gives a steer input of 0.25.
                _controller.steerInput = Input.acceleration.x / GameConfig.AccelerometerSensitivity;
            }
        }

        public override void OnRemove()
        {
            _controller = null;
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
        }
    }
}
