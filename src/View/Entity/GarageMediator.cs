/*
 * Keeps the garage scene object in step with app events. It shows itself only on the garage and
 * upgrade screens and hides while an ad is open. Whenever the vehicle changes, it asks for the
 * selected car to be loaded into the view's holder. It resets the garage camera when the loader
 * hides, and it holds the scene model's GarageLoaded flag true for as long as it is registered.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using Assets.Scripts.Util;

namespace Assets.Scripts.View.Entity
{
    public class GarageMediator : EventMediator
    {
        [Inject]
        public Garage view { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public ISceneModel sceneModel { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.VehicleChanged, OnVehicleChanged);
            dispatcher.AddListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
            dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);
            dispatcher.AddListener(ScreenEvent.HideLoader, OnHideLoader);

            // Set after the listeners are in place and cleared in OnRemove, so the flag tracks
            // this mediator's registered lifetime.
            sceneModel.GarageLoaded = true;
        }
        private void OnAdOpening(IEvent payload)
        {
            gameObject.SetActive(false);
        }
        private void OnHideLoader()
        {
            // The controller is looked up on the main camera each time; if the camera has none,
            // nothing is reset.
            var cameraController = UnityEngine.Camera.main.gameObject.GetComponent<GarageCameraController>();
            if (cameraController != null)
                cameraController.Reset();
        }
        private void OnAdClosed()
        {
            gameObject.SetActive(true);
        }
        private void OnChangeScreen(IEvent payload)
        {
            var element = (GameElement)payload.data;
            // Any other screen hides the garage; the payload must be a GameElement or the cast
            // throws.
            gameObject.SetActive(element == GameElement.GarageScreen || element == GameElement.UpgradeScreen);
        }
        private void OnVehicleChanged(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.LoadCar, view.CarHolder);
        }
        public override void OnRemove()
        {
            sceneModel.GarageLoaded = false;
            dispatcher.RemoveListener(GameEvent.VehicleChanged, OnVehicleChanged);
            dispatcher.RemoveListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
            dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);
            dispatcher.RemoveListener(ScreenEvent.HideLoader, OnHideLoader);
        }
    }
}
