/*
 * Resumes a run from the last checkpoint. It tracks the checkpoint purchase and moves the vehicle
 * back to the stored checkpoint pose, then sets the game to Playing with the checkpoint time. It
 * swaps the main camera from the success view to the follow view and returns to the HUD.
 * gameModel.LastCheckPoint must be set when this runs; it is read here and then cleared, so each
 * checkpoint is used once.
 */
using Assets.Scripts.Util;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Tracking;
using strange.extensions.command.impl;
using EVP;
using UnityEngine;

namespace Assets.Scripts.Controller.Game
{
    public class CheckPointCommand : EventCommand
    {
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }
        [Inject] public IScreenModel screenModel { get; set; }
        [Inject] public ITrackingService trackingService { get; set; }

        public override void Execute()
        {            
            // Only records the purchase at the game model's checkpoint price; no coins are taken
            // from the player in this command.
            trackingService.Purchase(ProductType.Checkpoint.ToString(), CurrencyType.Coin.ToString(), gameModel.CheckPointPrice);
            trackingService.Event(ProductType.Checkpoint.ToString(), levelModel.CurrentLevelIndex.ToString());
            
            vehicleModel.Vehicle.transform.position = gameModel.LastCheckPoint.position;
            vehicleModel.Vehicle.transform.eulerAngles = gameModel.LastCheckPoint.eulerAngles;
            // Child 1 is reactivated and the last child is destroyed, so this depends on the order
            // of the vehicle's children.
            vehicleModel.Vehicle.transform.GetChild(1).gameObject.SetActive(true);
            Object.Destroy(vehicleModel.Vehicle.transform.GetChild(vehicleModel.Vehicle.transform.childCount - 1).gameObject);
            vehicleModel.Vehicle.SetActive(true);
            // The fail left the car disabled and the run Completed; both are restored for play.
            vehicleModel.Enable();
            gameModel.State = GameState.Playing;
            
            // Cleared only after both the position and the rotation have been copied from it.
            gameModel.LastCheckPoint = null;
            // The timer resumes from the stored CheckPointTime.
            gameModel.CurrentTime = gameModel.CheckPointTime;
            
            // Both camera controllers are read from Camera.main, so the main camera must carry
            // both components.
            SuccessCameraController successCam = Camera.main.GetComponent<SuccessCameraController>();
            successCam.enabled = false;
            
            VehicleCameraController vehCam = Camera.main.gameObject.GetComponent<VehicleCameraController>();
            // Places the camera 10 units behind the car restored at the checkpoint and 10 up. A car
            // at (0,0,0) facing +z gives (0,10,-10).
            Vector3 target = vehicleModel.Vehicle.transform.position + vehicleModel.Vehicle.transform.forward * -10;
            target.y += 10;
            vehCam.transform.position = target;
            vehCam.transform.LookAt(vehicleModel.Vehicle.transform.position);
            vehCam.enabled = true;
            
            screenModel.HUDCounter = true;
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.HudScreen);
        }
    }
}
