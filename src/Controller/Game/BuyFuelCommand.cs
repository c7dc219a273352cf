/*
 * Refuels the current vehicle. The player pays the fuel price from cash when possible. If that
 * fails while online, an earn-coins panel offers a rewarded ad. If that fails while offline, the
 * price is taken as debt and the tank is filled anyway. A filled tank is tracked as a purchase,
 * saved, and can optionally lead straight into loading the level.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Model;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Service;
using Assets.Scripts.Model.Vo;
using UnityEngine;

namespace Assets.Scripts.Controller.Game
{
	public class BuyFuelCommand : EventCommand {

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public IGameModel gameModel { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public IScreenModel screenModel { get; set; }

		[Inject]
		public IAdService adService { get; set; }

		[Inject]
		public ITrackingService trackingService { get; set; }
		
		public override void Execute()
		{
			var status = playerModel.GetVehicleById (vehicleModel.CurrentVehicle.Id);
			// When CashOut returns false and the device is online, no fuel is bought here; the
			// player is sent toward a rewarded ad instead.
			if (playerModel.CashOut (status.FuelPrice))
			{
                FillTank(status);
            }
			else if (adService.HasConnection)
			{
                dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
                screenModel.ShowEarnCoinPanel(OnConfirmEarnCoin, OnCancelEarnCoin);
			}
			else
			{
				// Offline, an ad cannot be shown, so the price is charged as debt rather than
				// blocking the refuel.
				playerModel.CashOutWithDebt(status.FuelPrice);
				FillTank (status);
			}
		}

		void FillTank(VehicleStateVo status)
		{
			trackingService.Purchase ("Fuel", ProductCategory.Consumables, status.FuelPrice);
            status.FuelPercent = 100;
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.FillFuelTank);
            dispatcher.Dispatch(GameEvent.SaveGame);
            // The event payload, if present, is read as a bool: true continues into LoadLevel
            // after refuelling, while null or false stays on the current screen.
            if (evt.data != null && (bool)evt.data)
            {
                dispatcher.Dispatch(GameEvent.LoadLevel);
            }
        }
        void OnConfirmEarnCoin()
        {
            dispatcher.Dispatch(AdEvent.ShowRewardedAd);
        }

        void OnCancelEarnCoin()
        {
            Debug.Log("OnCancelEarnCoin");
            Debug.Log(screenModel.Current);
            // Cancelling only goes back when the loading screen is current, so the player is not
            // left on it without fuel.
            if (screenModel.Current == GameElement.LoadingScreen)
            {
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.Back);
            }
        }
    }
}
