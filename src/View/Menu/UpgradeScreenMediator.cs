/*
 * Runs the upgrade screen for the current vehicle. On register it shows the coin balance and car
 * name, adds one tile per entry in the vehicle's upgrade map, and shows the play button only when
 * this vehicle is the player's selected car. It keeps the coin label in step with CoinChanged and
 * hides its game object while an ad is open. View results choose the next screen and then destroy
 * this one, except that earning coins leaves it in place.
 */
using System.Collections.Generic;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Menu
{
	public class UpgradeScreenMediator : EventMediator
	{
		[Inject]
		public UpgradeScreenView view { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public ISceneModel sceneModel { get; set; }

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		public override void OnRegister()
		{
			view.dispatcher.AddListener(UpgradeScreenView.ResultEvent, OnResult);
			dispatcher.AddListener(GameEvent.CoinChanged, OnCoinChanged);
			dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
			dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);

			view.Coin = playerModel.Coin;
			view.CarName = vehicleModel.CurrentVehicle.Name;

			foreach (KeyValuePair<UpgradeType, UpgradeVo> pair in vehicleModel.CurrentVehicle.UpdrageMap)
			{
				view.AddShopItem(pair.Value);
			}
			
			// Upgrading a car that is not the selected one gives no way to go straight to play.
			view.PlayButton.SetActive(playerModel.SelectedCarId == vehicleModel.CurrentVehicle.Id);
		}

		private void OnAdOpening(IEvent payload)
		{
			// Hiding the screen while the ad plays and showing it again on AdClosed keeps it alive
			// for the coin update that may follow.
			gameObject.SetActive(false);
		}

		private void OnAdClosed(IEvent payload)
		{
			gameObject.SetActive(true);
		}

		private void OnCoinChanged()
		{
			view.Coin = playerModel.Coin;
		}

		private void OnResult(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

			// The payload carries one of the view's short codes, so the cast must be to short.
			if ((short)payload.data == UpgradeScreenView.EarnCoin)
			{
				dispatcher.Dispatch(AdEvent.ShowRewardedAd);
				// Returning here skips Destroy, so the screen is still there when the ad closes.
				return;
			}
			else
			{
				if ((short)payload.data == UpgradeScreenView.Back)
				{
					// If the garage scene is already loaded the screen just switches to it;
					// otherwise the garage load is requested.
					if (sceneModel.GarageLoaded)
					{
						dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.GarageScreen);
					}
					else
					{
						dispatcher.Dispatch(GameEvent.LoadGarage);
					}
				}
				else if ((short)payload.data == UpgradeScreenView.Play)
				{
					dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LevelScreen);
				}
			}

			// Reached for Back, Play and any other code that is not EarnCoin.
			Destroy(gameObject);
		}

		public override void OnRemove()
		{
			view.dispatcher.RemoveListener(UpgradeScreenView.ResultEvent, OnResult);
			dispatcher.RemoveListener(GameEvent.CoinChanged, OnCoinChanged);
			dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
			dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);
		}
	}
}
