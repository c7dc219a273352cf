/*
 * Cycles the camera mode to the next one, applies it to the vehicle, stores it in the player's
 * settings and saves.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Event;
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;

namespace Assets.Scripts.Controller.Game
{
	public class ChangeCameraCommand : EventCommand {

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		public override void Execute()
		{
			// Driver wraps back to Follow; any other mode moves to the next enum value, so the
			// cycle ends at Driver.
			if (vehicleModel.CameraMode == CameraMode.Driver)
				vehicleModel.CameraMode = CameraMode.Follow;
			else
				vehicleModel.CameraMode ++;

			vehicleModel.SetCamera (vehicleModel.CameraMode);
			playerModel.Settings.CameraMode = vehicleModel.CameraMode;
			dispatcher.Dispatch (GameEvent.SaveGame);
		}
	}
}
