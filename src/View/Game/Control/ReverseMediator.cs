/*
 * Drives reverse from the on-screen pedal. The view's Reverse events are relayed to the global
 * dispatcher. Each physics step during play, the pedal state becomes a throttle of -1 or 0 on the
 * cached vehicle controller. A Forward event with a true payload stops this class from writing
 * throttle at all.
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
    public class ReverseMediator : EventMediator
    {
        private VehicleController _controller;
        /// <summary>
        /// This stays false until a Forward event says otherwise; while it is true, the reverse
        /// pedal has no effect.
        /// </summary>
        private bool _forward;

        [Inject]
        public ReverseView view { get; set; }
        [Inject]
        public IVehicleModel vehicleModel { get; set; }
        [Inject]
        public ISceneModel sceneModel { get; set; }
        [Inject]
        public IGameModel gameModel { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);
            view.dispatcher.AddListener(GameEvent.Reverse, OnReverse);
            dispatcher.AddListener(GameEvent.Forward, OnForward);

            if (vehicleModel.Vehicle != null)
                OnStartLevel();
        }

        private void OnForward(IEvent payload)
        {
            // The payload must be a bool or the cast throws.
            _forward = (bool) payload.data;
        }
        private void OnReverse(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.Reverse, payload.data);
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
            if (_controller != null && !_forward)
            {
                // Because 0 is written on release, this class also zeroes the throttle on every
                // step the pedal is up, as long as forward is false.
                _controller.throttleInput = view.State ? -1f : 0f;
            }
        }
        public override void OnRemove()
        {
            _controller = null;
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
            view.dispatcher.RemoveListener(GameEvent.Reverse, OnReverse);
            dispatcher.RemoveListener(GameEvent.Forward, OnForward);
        }
    }
}
