/*
 * Starts or restarts the current level from its start point. It resets the last result, tracks a
 * level start and switches from the success camera to the vehicle camera placed behind the start.
 * It then moves the vehicle to the start and applies the player's engine, brake and tire upgrades,
 * the vehicle's mass and the configured steer angle. Finally it enables the vehicle, restores
 * time, sets Playing and shows the HUD. StartLevelCommand dispatches Retry once the scene and car
 * are loaded.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Model;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Service;
using EVP;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Util;
using Assets.Scripts.Config;

namespace Assets.Scripts.Controller.Game
{
	public class RetryCommand : EventCommand {

		[Inject]
		public IGameModel gameModel { get; set; }

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public ITrackingService trackingService { get; set; }
		
		public override void Execute()
		{
            dispatcher.Dispatch(GameEvent.LogMessage, "Retry.");

            // A fresh result with TotalCoin 0 is what lets SuccessCommand score this run once; it
            // starts at one star and no coins.
            gameModel.LastResult = new LevelResultVo()
            {
                Index = levelModel.CurrentLevelIndex,
                CollectedCoin = 0,
                StarCount = 1,
                BonusCoin = 0,
                TotalCoin = 0
            };
            trackingService.Event(TrackingCategory.Level, "Start", levelModel.CurrentLevel.Id.ToString());

            // The success camera is turned off so it stops controlling the view before the vehicle
            // camera is re-enabled below.
            SuccessCameraController successCam = Camera.main.GetComponent<SuccessCameraController>();
			successCam.enabled = false;

			// reset camera position
			VehicleCameraController cameraController = Camera.main.gameObject.GetComponent<VehicleCameraController>();
			// Places the camera 10 units behind the start point along its forward direction, then
			// 10 up. For a start at (0,0,0) facing (0,0,1), it goes to (0,0,-10), then (0,10,-10),
			// looking at the start.
			Vector3 cameraPos = levelModel.LevelView.StartPoint.position + -10f * levelModel.LevelView.StartPoint.forward;
			cameraPos.y += 10f;
			cameraController.transform.position = cameraPos;
			cameraController.transform.LookAt(levelModel.LevelView.StartPoint.position);
			cameraController.enabled = true;


            // reset vehicle position
            VehicleController vehicleController = vehicleModel.Vehicle.GetComponent<VehicleController>();
            vehicleController.ResetVehicle(levelModel.LevelView.StartPoint.position, levelModel.LevelView.StartPoint.eulerAngles);

            VehicleStateVo playerVehicle = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);

			// engine
			UpgradeVo engineUpgrade = vehicleModel.CurrentVehicle.UpdrageMap[UpgradeType.Engine];
			// Each upgrade stores a list of values per property, indexed by the player's level for
			// that upgrade. For the engine, list 0 gives the drive force and list 1 the curve
			// shape; with engine level 2, both take the entry at index 2.
			vehicleController.maxDriveForce = engineUpgrade.PropertyValues[0].List[playerVehicle.Updrages[UpgradeType.Engine]];
			vehicleController.forceCurveShape = engineUpgrade.PropertyValues[1].List[playerVehicle.Updrages[UpgradeType.Engine]];

			// brakes
			UpgradeVo brakesUpgrade = vehicleModel.CurrentVehicle.UpdrageMap[UpgradeType.Brakes];
			vehicleController.maxBrakeForce = brakesUpgrade.PropertyValues[0].List[playerVehicle.Updrages[UpgradeType.Brakes]];

			// tires
			UpgradeVo tiresUpgrade = vehicleModel.CurrentVehicle.UpdrageMap[UpgradeType.Tires];
			vehicleController.tireFriction = tiresUpgrade.PropertyValues[0].List[playerVehicle.Updrages[UpgradeType.Tires]];

			// mass
			vehicleController.gameObject.GetComponent<Rigidbody>().mass = vehicleModel.CurrentVehicle.Mass;

			//steer angle
			vehicleController.maxSteerAngle = GameConfig.TireMaxAngle;

            // The vehicle is enabled only after its position and stats are set, so it starts with
            // the new values.
            vehicleModel.Enable ();
            // Flags that the success screen may show an ad for this run.
            screenModel.ShowSuccessAd = true;
            vehicleModel.SetCamera (vehicleModel.CameraMode);

			// Restores normal time in case the retry comes from a paused state, where the time
			// scale was 0.
			Time.timeScale = 1;
			gameModel.State = GameState.Playing;

			dispatcher.Dispatch (ScreenEvent.ChangeScreen, GameElement.HudScreen);
		}
	}
}
