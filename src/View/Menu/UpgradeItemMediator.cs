/*
 * Drives one upgrade tile for the current vehicle, keyed everywhere by the view's upgrade type.
 * Init reads the player's stored level for that type and shows either the next level's price or
 * the full state. A click opens the confirm panel through the shared screen model when the player
 * can afford the next level, or the earn-coin panel when not. The confirm panel calls back into
 * OnConfirmPurchase, which spends the coins, raises the stored level by one, saves the game and
 * reruns Init to refresh the tile.
 */
using System;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service;
using strange.extensions.mediation.impl;
using SmartLocalization;

namespace Assets.Scripts.View.Menu
{
	public class UpgradeItemMediator : EventMediator
	{
		[Inject]
		public UpgradeItemView view { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public IScreenModel screenModel { get; set; }
		
		[Inject]
		public ITrackingService trackingService { get; set; }

		public override void OnRegister()
		{
			view.dispatcher.AddListener(UpgradeItemView.ResultEvent, OnResult);

			Init();
		}

		private void Init()
		{
			VehicleStateVo vehicleStateVo = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
			// A vehicle with no entry for this type makes this lookup throw.
			UpgradeVo upgradeVo = vehicleModel.CurrentVehicle.UpdrageMap[view.Type];
			
			if (vehicleStateVo.Updrages.ContainsKey(view.Type))
			{
				view.Level = vehicleStateVo.Updrages[view.Type];

				// PriceList[n] is the cost of going from level n to n + 1, so a level equal to the
				// price count means every level is bought; with three prices, level 3 disables the
				// tile and level 1 shows PriceList[1].
				if (view.Level == upgradeVo.PriceList.Count)
				{
					view.Disable();
				}
				else
				{
					view.Price = upgradeVo.PriceList[view.Level].ToString();
				}
			}
			else
			{
				// A type the player has never upgraded counts as level 0 and shows the first
				// price.
				view.Level = 0;
				view.Price = upgradeVo.PriceList[0].ToString();
			}
		}

		private void OnResult()
		{
			UpgradeVo upgradeVo = vehicleModel.CurrentVehicle.UpdrageMap[view.Type];

			// The affordability check and the prices shown use the view's displayed level, which
			// Init keeps in step with the stored one.
			if (playerModel.HasCash(upgradeVo.PriceList[view.Level]))
			{
				dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

				string title = LanguageManager.Instance.GetTextValue(view.Type.ToString());
				// The screen model is shared state: the confirm panel's mediator reads these
				// fields and calls OnConfirm when the player accepts.
				screenModel.OnConfirm = OnConfirmPurchase;
				screenModel.Icon = "infoIcon";
				// Level + 1 is the level being bought, so a tile at level 2 offers level 3.
				screenModel.Title = string.Format(LanguageManager.Instance.GetTextValue("UpgradeBuyTitle"), title, view.Level+1);
				screenModel.Description = string.Format(LanguageManager.Instance.GetTextValue("UpgradeBuyDescription"), title, view.Level+1, upgradeVo.PriceList[view.Level]);
				screenModel.ButtonLabel = upgradeVo.PriceList[view.Level].ToString();
				screenModel.ButtonIcon = "coinIcon";

				dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.ConfirmPanel);
			}
			else
			{
				dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
				// ShowEarnCoinPanel is given OnConfirmEarnCoin as the callback for accepting the
				// offer.
				screenModel.ShowEarnCoinPanel(OnConfirmEarnCoin);
			}
		}

		private void OnConfirmPurchase()
		{
			// A type missing from the state map counts as level 0, as Init shows it.
			int currentLevel;
			playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id).Updrages.TryGetValue(view.Type, out currentLevel);
			UpgradeVo updradeVo = vehicleModel.CurrentVehicle.UpdrageMap[view.Type];

			// CashOut is checked again because the balance may have changed while the confirm
			// panel was open.
			if (playerModel.CashOut(updradeVo.PriceList[view.Level]))
			{
				currentLevel = currentLevel + 1;
				// The product id joins the type name and the new level, e.g. Engine going to level
				// 3 gives "Engine3".
				trackingService.Purchase(updradeVo.Type + currentLevel.ToString(), ProductCategory.Upgrade, updradeVo.PriceList[view.Level]);
				playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id).Updrages[view.Type] = currentLevel;
				
				dispatcher.Dispatch(GameEvent.SaveGame);

				// Rerunning Init moves the level bar and shows the next price, or disables the
				// tile at the last level.
				Init();
			}
			else
			{
				dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
				screenModel.ShowEarnCoinPanel(OnConfirmEarnCoin);
			}
		}

		private void OnConfirmEarnCoin()
		{
			// Accepting the earn-coin offer only requests a rewarded ad; coins are not added here.
			dispatcher.Dispatch(AdEvent.ShowRewardedAd);
		}

		public override void OnRemove()
		{
			view.dispatcher.RemoveListener(UpgradeItemView.ResultEvent, OnResult);
		}
	}
}
