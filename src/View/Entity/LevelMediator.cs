/*
 * Handles per-level bookkeeping. A Timer component measures the run between the StartTime and
 * StopTime events and mirrors the elapsed time into the game model. During play, each late update
 * burns fuel for time spent on the throttle and fails the level when the car stays too long
 * without all four wheels grounded. Pause, Resume and losing app focus drive the same timer.
 * LateUpdate does nothing until OnStartLevel has cached the vehicle controller.
 */
using System;
using System.Linq;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Config;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using Assets.Scripts.Util;
using EVP;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.View.Entity
{
    public class LevelMediator : EventMediator
    {
        private float _fuelTime;
        private float _stuckTime;
        private Timer _levelTimer;
        private VehicleController _controller;

        [Inject]
        public LevelView view { get; set; }
        [Inject]
        public ILevelModel levelModel { get; set; }
        [Inject]
        public IVehicleModel vehicleModel { get; set; }
        [Inject]
        public IPlayerModel playerModel { get; set; }
        [Inject]
        public IGameModel gameModel { get; set; }

        public override void OnRegister()
        {
            levelModel.LevelView = view;
            dispatcher.AddListener(GameEvent.StartTime, OnStartTime);
            dispatcher.AddListener(GameEvent.StopTime, OnStopTime);
            dispatcher.AddListener(GameEvent.Pause, OnPause);
            dispatcher.AddListener(GameEvent.Resume, OnResume);
            dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);

            // The timer is added once and reused for every run; its total time is the largest int,
            // and each tick copies the elapsed time to the model and announces TimeChanged.
            _levelTimer = gameObject.AddComponent<Timer>();
            _levelTimer.TotalTime = int.MaxValue;
            _levelTimer.OnTimerTick = OnTimerTick;
        }

        private void OnStartLevel()
        {
            if (vehicleModel.Vehicle == null)
                return;
            _controller = vehicleModel.Vehicle.GetComponent<VehicleController>();
            // The counters restart for each level, so leftovers from an earlier attempt cannot
            // trigger an early burn or stuck failure.
            _stuckTime = 0f;
            _fuelTime = 0f;
        }
        private void OnResume(IEvent payload)
        {
            _levelTimer.ResumeTime();
        }
        private void OnPause(IEvent payload)
        {
            _levelTimer.PauseTime();
        }
        private void OnStopTime(IEvent payload)
        {
            _levelTimer.PauseTime();
            // Pausing first freezes the elapsed time, so the stored value is the final run time.
            gameModel.CurrentTime = _levelTimer.TimeElapsed;
        }
        private void OnStartTime(IEvent payload)
        {
            // Reset comes before resume, so a second start counts from zero again.
            _levelTimer.ResetTime();
            _levelTimer.ResumeTime();

        }
        private void OnTimerTick()
        {
            gameModel.CurrentTime = _levelTimer.TimeElapsed;
            dispatcher.Dispatch(GameEvent.TimeChanged);
        }

        [UsedImplicitly]
        private void LateUpdate()
        {
            if (gameModel.State != GameState.Playing)
                return;
            if (_controller == null)
                return;
            // The absolute value is used, so reversing burns fuel too.
            if (Math.Abs(_controller.throttleInput) > 0.1f)
            {
                _fuelTime += Time.deltaTime;
                // FuelBurnRate acts as seconds of throttle per burn, and subtracting it keeps the
                // remainder. With a rate of 2 and 0.5 s frames, the fifth frame reaches 2.5, burns
                // once and carries 0.5. At most one burn happens per frame.
                if (_fuelTime > vehicleModel.CurrentVehicle.FuelBurnRate)
                {
                    playerModel.BurnFuel(vehicleModel.CurrentVehicle.Id);
                    _fuelTime -= vehicleModel.CurrentVehicle.FuelBurnRate;
                }
            }

            // Fewer than four grounded wheels adds to stuck time. Once that passes
            // GameConfig.StuckTime, Failed is dispatched on this frame and on every later one
            // while the condition holds during play. Any frame with four grounded wheels clears
            // the counter.
            var groundedWheels = _controller.wheelData.Count(wheel => wheel.grounded);
            if (groundedWheels < 4)
            {
                _stuckTime += Time.deltaTime;
                if (_stuckTime > GameConfig.StuckTime)
                {
                    dispatcher.Dispatch(GameEvent.Failed, FailType.Stuck);
                }
            }
            else
            {
                _stuckTime = 0f;
            }
        }
        [UsedImplicitly]
        private void OnApplicationFocus(bool focus)
        {
            // Dispatching Pause also reaches OnPause here, which stops the timer.
            if(!focus && gameModel.State == GameState.Playing)
                dispatcher.Dispatch(GameEvent.Pause);
        }

        public override void OnRemove()
        {
            levelModel.LevelView = null;
            _levelTimer = null;
            _controller = null;
            dispatcher.RemoveListener(GameEvent.StartTime, OnStartTime);
            dispatcher.RemoveListener(GameEvent.StopTime, OnStopTime);
            dispatcher.RemoveListener(GameEvent.Pause, OnPause);
            dispatcher.RemoveListener(GameEvent.Resume, OnResume);
            dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
        }
    }
}
