/*
 * Ends a running level as a failure. It disables the vehicle, counts the fail and records the fail
 * type from the event payload. It then tracks the result, marks the game Completed, shows the fail
 * screen and saves.
 */
using SmartLocalization;
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Model;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Service;
using Assets.Scripts.Util;

namespace Assets.Scripts.Controller.Game
{
    public class FailedCommand : EventCommand {

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public IGameModel gameModel { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public IScreenModel screenModel { get; set; }

		[Inject]
		public ITrackingService trackingService { get; set; }

		public override void Execute()
		{
			// Only a level in the Playing state can fail, so repeated fail events, or one after
			// success has set Completed, are ignored.
			if (gameModel.State != GameState.Playing)
				return;

			vehicleModel.Disable ();

			playerModel.FailCount++;
            // The payload must be a boxed int; it is cast to the FailType enum and also sent as
            // the tracking value below.
            gameModel.FailType = (FailType)(int)evt.data;

			trackingService.Event(TrackingCategory.Level, "End", GameEvent.Failed.ToString(), (int)evt.data);
			gameModel.State = GameState.Completed;

			dispatcher.Dispatch (ScreenEvent.ChangeScreen, GameElement.FailScreen);
            dispatcher.Dispatch(GameEvent.SaveGame);
		}
	}
}
