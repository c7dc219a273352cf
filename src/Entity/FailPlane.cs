/*
 * Blows up the player's vehicle when it touches a failure surface, then reports the failure.
 * FailPlane reports every Player contact, by collision or trigger, as a result event.
 * FailPlaneMediator acts on it only while the game is Playing, and only once until a Retry or
 * CheckPoint event clears its latch. It spawns an explosion on the vehicle and disables the
 * vehicle and the gameplay camera. After one real-time second it hides the vehicle and dispatches
 * Failed with the Exploded type.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Util;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using EVP;
using UnityEngine;

namespace Assets.Scripts.Entity
{
  public class FailPlane : EventView
  {
    internal const string ResultEvent = "RESULT_EVENT";

    [UsedImplicitly]
    private void OnCollisionEnter(Collision collision)
    {
      if (!collision.gameObject.CompareTag("Player"))
      {
        return;
      }

      dispatcher.Dispatch(ResultEvent);
    }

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

  public class FailPlaneMediator : EventMediator
  {
    [Inject] public FailPlane view { get; set; }
    [Inject] public IVehicleModel vehicleModel { get; set; }
    [Inject] public IGameModel gameModel { get; set; }

    private bool _exploded;

    public override void OnRegister()
    {
      view.dispatcher.AddListener(FailPlane.ResultEvent, OnResult);
      dispatcher.AddListener(GameEvent.Retry, OnRetry);
      dispatcher.AddListener(GameEvent.CheckPoint, OnCheckPoint);
    }

    private void OnCheckPoint(IEvent payload)
    {
      _exploded = false;
    }

    private void OnRetry(IEvent payload)
    {
      _exploded = false;
    }

    private void OnResult()
    {
      if (gameModel.State != GameState.Playing)
      {
        return;
      }

      if (_exploded)
      {
        return;
      }

      // If the prefab is missing, the method returns before setting the latch, so each later
      // contact logs the error again.
      var explosionPrefab = Resources.Load<GameObject>("Explosion");

      if (explosionPrefab == null)
      {
        Debug.LogError("Explosion not found in resources.");
        return;
      }

      var exp = Object.Instantiate(explosionPrefab);

      // Hides the vehicle's child at index 1, so the order of the vehicle's children matters here.
      vehicleModel.Vehicle.transform.GetChild(1).gameObject.SetActive(false);
      vehicleModel.Disable();
      Camera.main.gameObject.GetComponent<VehicleCameraController>().enabled = false;
      Camera.main.gameObject.GetComponent<CapsuleCollider>().enabled = false;

      exp.transform.SetParent(vehicleModel.Vehicle.transform);
      exp.transform.localPosition = Vector3.zero;
      // The explosion is placed at the vehicle's origin, then moved 3 units up along the
      // explosion's own local up axis.
      exp.transform.Translate(0, 3f, 0);

      var particle = exp.GetComponent<ParticleSystem>();
      particle.Play();

      dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Explosion);

      // Set only after the explosion has started, so a second contact during the one-second wait
      // returns early.
      _exploded = true;
      
      StartCoroutine(Finish());
    }

    public IEnumerator Finish()
    {
      // This is a real-time wait, so it still ends when the time scale is 0. Because the explosion
      // is parented to the vehicle, deactivating the vehicle hides the explosion too.
      yield return new WaitForSecondsRealtime(1f);
      if (vehicleModel.Vehicle != null)
      {
        vehicleModel.Vehicle.SetActive(false);
      }
      dispatcher.Dispatch(GameEvent.StopAudio, AudioClipType.Explosion);
      dispatcher.Dispatch(GameEvent.Failed, FailType.Exploded);
    }

    public override void OnRemove()
    {
      dispatcher.RemoveListener(GameEvent.Retry, OnRetry);
      dispatcher.RemoveListener(GameEvent.CheckPoint, OnCheckPoint);
      view.dispatcher.RemoveListener(FailPlane.ResultEvent, OnResult);
    }
  }
}
