/*
 * Stops the player's car at the finish and announces success over about two seconds. The first
 * trigger marks the game Completed and switches to the follow camera. A second later braking
 * starts, with FixedUpdate forcing full brake, zero throttle and a steer input of -1 on each
 * physics step. A second after that, the vehicle is disabled, the success camera takes over and
 * Success is dispatched. From then on _isSent blocks every later step except releasing the brakes
 * one further second on.
 */
namespace Assets.Scripts.View.Entity
{
    using Assets.Scripts.Event;
    using Assets.Scripts.Model;
    using EVP;
    using JetBrains.Annotations;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class FinishPointMediator : EventMediator
    {
        private VehicleController _controller;
        private bool _brake;
        private bool _isSent;

        [Inject]
        public FinishPoint view { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(FinishPoint.ResultEvent, OnResult);
        }

        private void OnResult()
        {
            if (_isSent)
            {
                return;
            }

            _controller = vehicleModel.Vehicle.GetComponent<VehicleController>();

            // Setting Completed also makes FailPlaneMediator ignore falls from here on, because it
            // only reacts while the state is Playing.
            gameModel.State = Enum.GameState.Completed;
            vehicleModel.SetCamera(Enum.CameraMode.Follow);
            Invoke("StopTheCar", 1);
        }

        [UsedImplicitly]
        public void StopTheCar()
        {
            if (_isSent)
            {
                return;
            }

            _brake = true;
            dispatcher.Dispatch(GameEvent.Brake, true);
            Invoke("End", 1);
        }

        [UsedImplicitly]
        public void End()
        {
            if (_isSent)
            {
                return;
            }

            vehicleModel.Disable();

            var vehicleFollowCam = Camera.main.GetComponent<VehicleCameraController>();
            vehicleFollowCam.enabled = false;

            // The success camera gets its Target before Reset is called, and the follow camera was
            // disabled just before, so only the success controller of the two stays enabled.
            var successCam = Camera.main.GetComponent<Util.SuccessCameraController>();
            successCam.Target = vehicleModel.Vehicle.transform;
            successCam.enabled = true;
            successCam.Reset();

            Invoke("ReleaseBrakes", 1);

            if (!_isSent)
            {
                dispatcher.Dispatch(GameEvent.Success);
                _isSent = true;
            }
        }

        [UsedImplicitly]
        public void ReleaseBrakes()
        {
            // Invoked by End, which sets _isSent before this runs; the brakes are released once
            // Success is sent.
            if (!_isSent)
            {
                return;
            }

            _brake = false;
            dispatcher.Dispatch(GameEvent.Brake, false);
        }

        [UsedImplicitly]
        private void FixedUpdate()
        {
            if (_isSent)
            {
                return;
            }

            // _controller is set only in OnResult, and _brake becomes true only after that, so
            // these writes always see a controller that has been looked up.
            if (_brake)
            {
                _controller.brakeInput = 1;
                _controller.throttleInput = 0;
                _controller.steerInput = -1;
            }
        }

        public override void OnRemove()
        {
            _controller = null;
            view.dispatcher.RemoveListener(FinishPoint.ResultEvent, OnResult);
        }
    }
}
