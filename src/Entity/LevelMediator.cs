/*
 * Watches a running level for a vehicle that stays stuck and reports it as a failure. On register
 * it publishes the level view on the level model and clears the scene model's loading flag.
 * StartLevel caches the vehicle's controller, and StartTime and StopTime set the model's time
 * scale to 1 or 0. Losing application focus while Playing dispatches Pause.
 */
using System;
using System.Linq;
using Assets.Scripts.Util;
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using EVP;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Entity
{
  public class LevelMediator : EventMediator
  {
    [Inject] public LevelView view { get; set; }

    [Inject] public ILevelModel levelModel { get; set; }
    [Inject] public IVehicleModel vehicleModel { get; set; }
    [Inject] public IPlayerModel playerModel { get; set; }
    [Inject] public IGameModel gameModel { get; set; }
    [Inject] public ISceneModel sceneModel { get; set; }

    private float _stuckTime = 0;
    VehicleController _controller;

    public override void OnRegister()
    {
      levelModel.LevelView = view;
      dispatcher.AddListener(GameEvent.StartTime, OnStartTime);
      dispatcher.AddListener(GameEvent.StopTime, OnStopTime);
      dispatcher.AddListener(GameEvent.CheckPoint, OnCheckPoint);
      dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);
      sceneModel.LevelLoading = false;
    }

    private void OnCheckPoint(IEvent payload)
    {
      _stuckTime = 0;
    }

    private void OnStartLevel()
    {
      if (vehicleModel.Vehicle == null)
      {
        return;
      }

      _controller = vehicleModel.Vehicle.GetComponent<VehicleController>();
      _stuckTime = 0;
    }

    private void OnStopTime(IEvent payload)
    {
      gameModel.CurrentTimeScale = 0;
    }

    private void OnStartTime(IEvent payload)
    {
      gameModel.CurrentTimeScale = 1;
    }

    [UsedImplicitly]
    void FixedUpdate()
    {
      if (gameModel.State != GameState.Playing)
      {
        return;
      }

      if (_controller == null)
      {
        return;
      }

      // Fewer than three grounded wheels counts as stuck. Inside FixedUpdate, Time.deltaTime is
      // the fixed step, so with 0.02 s steps a 2 s limit is passed after about 100 stuck steps in
      // a row.
      var count = _controller.wheelData.Count(wheel => wheel.grounded);
      if (count < 3)
      {
        _stuckTime += Time.deltaTime;

        // Once past the limit, Failed is dispatched on every step that still has fewer than three
        // wheels grounded, for as long as the state stays Playing.
        if (_stuckTime > GameConfig.StuckTime)
        {
          dispatcher.Dispatch(GameEvent.Failed, FailType.Stuck);
        }
      }
      else
      {
        // Any step with three or more grounded wheels restarts the count, as a checkpoint does.
        _stuckTime = 0;
      }
    }

    [UsedImplicitly]
    private void OnApplicationFocus(bool focus)
    {
      if (!focus)
      {
        if (gameModel.State == GameState.Playing)
        {
          dispatcher.Dispatch(GameEvent.Pause);
        }
      }
    }

    public override void OnRemove()
    {
      levelModel.LevelView = null;
      _controller = null;
      dispatcher.RemoveListener(GameEvent.StartTime, OnStartTime);
      dispatcher.RemoveListener(GameEvent.StopTime, OnStopTime);
      dispatcher.RemoveListener(GameEvent.CheckPoint, OnCheckPoint);
      dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
    }
  }
}
