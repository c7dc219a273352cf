/*
 * Feeds the on-screen wheel into the car. Each physics step during play, the wheel view's
 * normalized value, between -1 and 1, becomes the cached vehicle controller's steering input. The
 * controller is taken on StartLevel once the car is loaded, or right away when a vehicle already
 * exists at registration.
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
    public class SteerMediator : EventMediator
    {
        private VehicleController _controller;

        [Inject]
        public SteerView2 view { get; set; }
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
                // No scaling happens here, because the view already divides its angle by the
                // configured maximum.
                _controller.steerInput = view.Value;
            }
        }

        public override void OnRemove()
        {
            _controller = null;
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
        }
    }
}
