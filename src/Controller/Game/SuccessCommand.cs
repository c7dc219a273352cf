/*
 * Scores a finished level once per run. It computes stars from the elapsed time and a bonus for
 * collecting every coin. It then stores the result, pays the total, unlocks the next level if
 * needed, tracks the event, resets the fail count, marks the run Completed, shows the success
 * screen and saves.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Model;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Service;

namespace Assets.Scripts.Controller.Game
{
	public class SuccessCommand : EventCommand {

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public IGameModel gameModel { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        [Inject]
        public ITrackingService trackingService { get; set; }

		public override void Execute()
		{
			// A run is scored once: RetryCommand starts it with a TotalCoin of 0, set below.
			if (gameModel.LastResult.TotalCoin > 0)
				return;

			gameModel.LastResult.ElapsedTime = gameModel.CurrentTime;

			// Stars depend on strictly beating the level times. With GoodTime 60 and BestTime 45,
			// a time of 50 gives 2 stars, 40 gives 3, and exactly 60 stays at 1.
			int starCount = 1;
			if (gameModel.LastResult.ElapsedTime < levelModel.CurrentLevel.GoodTime)
				starCount = 2;
			if (gameModel.LastResult.ElapsedTime < levelModel.CurrentLevel.BestTime)
				starCount = 3;
			gameModel.LastResult.StarCount = starCount;

			gameModel.LastResult.RewardedCoin = levelModel.CurrentLevel.SuccessCoinCount;

			// The perfect bonus needs every collectable coin. Otherwise BonusCoin keeps the 0 set
			// by RetryCommand.
			if (gameModel.LastResult.CollectedCoin == levelModel.CurrentLevel.CollectableCoinCount)
				gameModel.LastResult.BonusCoin = levelModel.CurrentLevel.PerfectBonusCoinCount;

			// points x counts + success + bonus
			gameModel.LastResult.TotalCoin = gameModel.LastResult.CollectedCoin * gameModel.LastResult.StarCount + levelModel.CurrentLevel.SuccessCoinCount + gameModel.LastResult.BonusCoin;

			playerModel.AddResult(gameModel.LastResult);

			playerModel.CashIn(gameModel.LastResult.TotalCoin);

			// The next level unlocks only when the player beats their furthest level; replaying an
			// earlier level leaves LastLevelIndex unchanged.
			if(playerModel.LastLevelIndex == levelModel.CurrentLevelIndex)
				playerModel.LastLevelIndex++;

            trackingService.Event(TrackingCategory.Level, "End", GameEvent.Success.ToString());

			playerModel.FailCount = 0;
			// Completed, as FailedCommand sets it, so a later fail event in this run is ignored.
			gameModel.State = GameState.Completed;

			dispatcher.Dispatch (ScreenEvent.ChangeScreen, GameElement.SuccessScreen);
            dispatcher.Dispatch (GameEvent.SaveGame);
		}
	}
}
