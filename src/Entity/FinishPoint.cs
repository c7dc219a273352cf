/*
 * Brings the player's vehicle to a staged stop at the finish line and reports success. Any Player
 * contact raises the view's result event. The mediator marks the game Completed, switches the
 * camera to Follow, then runs a chain of coroutines one second apart. At 1 s it holds the brakes
 * and dispatches Brake true. At 2 s it disables the vehicle, hands the main camera to the success
 * camera and dispatches Success. At 3 s it dispatches Brake false.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Util;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using EVP;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
  public class FinishPoint : EventView
  {
    internal const string ResultEvent = "RESULT_EVENT";

    [UsedImplicitly]
    private void OnTriggerEnter(Collider other)
    {
      if (!other.CompareTag("Player"))
      {
        return;
      }

      dispatcher.Dispatch(ResultEvent);
    }
  }

  public class FinishPointMediator : EventMediator
  {
    [Inject] public FinishPoint view { get; set; }
    [Inject] public IVehicleModel vehicleModel { get; set; }
    [Inject] public IGameModel gameModel { get; set; }

    private VehicleController _controller;
    private bool _brake;
    private bool _isSent;

    public override void OnRegister()
    {
      view.dispatcher.AddListener(FinishPoint.ResultEvent, OnResult);
    }

    private void OnResult()
    {
      if(_isSent)
      {
        return;
      }

      _controller = vehicleModel.Vehicle.GetComponent<VehicleController>();
      // Leaving the Playing state also makes checkpoints, fail planes and the stuck check in
      // LevelMediator ignore the vehicle.
      gameModel.State = GameState.Completed;
      vehicleModel.SetCamera(CameraMode.Follow);

      StartCoroutine(StopTheCar());
    }

    [UsedImplicitly]
    public IEnumerator StopTheCar()
    {
      yield return new WaitForSeconds(1f);
      if(!_isSent)
      {
        _brake = true;
        dispatcher.Dispatch(GameEvent.Brake, true);
        StartCoroutine(End());
      }
    }

    [UsedImplicitly]
    public IEnumerator End()
    {
      yield return new WaitForSeconds(1f);
      if(!_isSent)
      {
        // _isSent is set at the end of this block, after Success is dispatched. That ends the
        // FixedUpdate override and makes later finish contacts return early.
        vehicleModel.Disable();
        VehicleCameraController gameplayCamera = Camera.main.GetComponent<VehicleCameraController>();
        gameplayCamera.enabled = false;
        SuccessCameraController finishCamera = Camera.main.GetComponent<SuccessCameraController>();
        finishCamera.Target = vehicleModel.Vehicle.transform;
        finishCamera.enabled = true;
        finishCamera.Reset();

        StartCoroutine(ReleaseBrakes());

        dispatcher.Dispatch(GameEvent.Success);
        _isSent = true;
      }
    }

    [UsedImplicitly]
    public IEnumerator ReleaseBrakes()
    {
      yield return new WaitForSeconds(1f);
      // Started by End just before it sets _isSent, so the brakes are released once Success is sent.
      if(_isSent)
      {
        _brake = false;
        dispatcher.Dispatch(GameEvent.Brake, false);
      }
    }

    /// <summary>
    /// While _brake is set and Success has not been sent, each physics step overwrites the
    /// controller inputs with full brake and no throttle or steering.
    /// </summary>
    [UsedImplicitly]
    void FixedUpdate()
    {
      if(_isSent)
      {
        return;
      }
      
      if(_brake)
      {
        _controller.brakeInput = 1f;
        _controller.throttleInput = 0f;
        _controller.steerInput = 0f;
      }
    }

    public override void OnRemove()
    {
      _controller = null;
      view.dispatcher.RemoveListener(FinishPoint.ResultEvent, OnResult);
    }
  }
}
