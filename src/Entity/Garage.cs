/*
 * Runs the garage display. Garage holds the car holder transform and its car controller, and can
 * clear the held car. GarageMediator shows the garage only on the garage and photo screens and
 * hides it while an ad opens. It also asks for the selected car to be loaded into the holder and
 * makes a loaded car kinematic. The scene model's GarageLoaded flag is true while the mediator is
 * registered.
 */
using Assets.Scripts.Util;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
  public class Garage : EventView
  {
    public Transform CarHolder;
    public Texture ReflectionMap;
    public GarageCarController CarController;
    public void Clear()
    {
      // Destroy takes effect at the end of the frame, so the children are still present right
      // after this returns.
      foreach (Transform child in CarHolder)
      {
        Destroy(child.gameObject);
      }
    }
  }

  public class GarageMediator : EventMediator
  {
    [Inject] public Garage view { get; set; }
    [Inject] public IVehicleModel vehicleModel { get; set; }
    [Inject] public ISceneModel sceneModel { get; set; }
    [Inject] public IScreenModel screenModel { get; set; }
    public override void OnRegister()
    {
      dispatcher.AddListener(GameEvent.VehicleChanged, OnVehicleChanged);
      dispatcher.AddListener(ScreenEvent.ChangeScreen, OnChangeScreen);
      dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
      dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);
      dispatcher.AddListener(ScreenEvent.HideLoader, OnHideLoader);
      dispatcher.AddListener(GameEvent.CarLoaded, OnCarLoaded);
      sceneModel.GarageLoaded = true;
    }
    private void OnCarLoaded(IEvent payload)
    {
      // Kinematic, so physics does not move the displayed car.
      vehicleModel.Vehicle.GetComponent<Rigidbody>().isKinematic = true;
    }
    private void OnAdOpening(IEvent payload)
    {
      view.gameObject.SetActive(false);
    }
    private void OnHideLoader()
    {
      // Resets the camera only when the main camera has a GarageCameraController.
      GarageCameraController garageCameraController = Camera.main.gameObject.GetComponent<GarageCameraController>();
      if (garageCameraController != null)
      {
        garageCameraController.Reset();
      }
    }

    private void OnAdClosed()
    {
      // Shown again only where OnChangeScreen shows it.
      view.gameObject.SetActive(screenModel.Current == Enum.GameElement.GarageScreen || screenModel.Current == Enum.GameElement.PhotoScreen);
    }

    private void OnChangeScreen(IEvent payload)
    {
      var element = (Enum.GameElement) payload.data;
      // For example, PhotoScreen shows the garage without auto-rotation, GarageScreen shows it
      // rotating, and any other screen hides it while leaving AutoRotate on.
      view.gameObject.SetActive(element == Enum.GameElement.GarageScreen || element == Enum.GameElement.PhotoScreen);
      view.CarController.AutoRotate = element != Enum.GameElement.PhotoScreen;
    }

    private void OnVehicleChanged(IEvent payload)
    {
      // Sends the holder transform as the LoadCar payload.
      dispatcher.Dispatch(GameEvent.LoadCar, view.CarHolder);
    }

    public override void OnRemove()
    {
      sceneModel.GarageLoaded = false;
      dispatcher.RemoveListener(GameEvent.CarLoaded, OnCarLoaded);
      dispatcher.RemoveListener(GameEvent.VehicleChanged, OnVehicleChanged);
      dispatcher.RemoveListener(ScreenEvent.ChangeScreen, OnChangeScreen);
      dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
      dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);
      dispatcher.RemoveListener(ScreenEvent.HideLoader, OnHideLoader);
    }
  }
}
