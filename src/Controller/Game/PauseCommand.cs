/*
 * Pauses a run: it turns off the vehicle's audio component, sets the Pause state, freezes game
 * time, shows the pause screen and saves.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Model;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using UnityEngine;
using EVP;

namespace Assets.Scripts.Controller.Game
{
	public class PauseCommand : EventCommand {

		[Inject]
		public IGameModel gameModel { get; set; }

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		public override void Execute()
		{
			VehicleAudio vehicleAudio = vehicleModel.Vehicle.GetComponent<VehicleAudio> ();
			vehicleAudio.enabled = false;

			gameModel.State = GameState.Pause;

			// A time scale of 0 stops physics and time-scaled updates until ResumeCommand sets it
			// back to 1.
			Time.timeScale = 0;

			dispatcher.Dispatch (ScreenEvent.ChangeScreen, GameElement.PauseScreen);
			dispatcher.Dispatch(GameEvent.SaveGame);
		}
	}
}
