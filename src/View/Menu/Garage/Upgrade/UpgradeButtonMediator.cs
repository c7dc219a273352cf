using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.Tracking;
using JetBrains.Annotations;
using SmartLocalization;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Menu.Garage.Upgrade
{
	/// <summary>
	/// Upgrade button mediator; it shows the level and next price of one upgrade type for the
	/// current vehicle and sells the next level.
	/// </summary>
	public class UpgradeButtonMediator : EventMediator
	{
		/// <summary>
		/// Gets or sets the view.
		/// </summary>
		/// <value>The view.</value>
		[Inject]
		public UpgradeButtonView view { get; set; }

		/// <summary>
		/// Gets or sets the player model.
		/// </summary>
		/// <value>The player model.</value>
		[Inject]
		public IPlayerModel playerModel { get; set; }

		/// <summary>
		/// Gets or sets the vehicle model.
		/// </summary>
		/// <value>The vehicle model.</value>
		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		/// <summary>
		/// Gets or sets the screen model.
		/// </summary>
		/// <value>The screen model.</value>
		[Inject]
		public IScreenModel screenModel { get; set; }

		/// <summary>
		/// Gets or sets the tracking service.
		/// </summary>
		/// <value>The tracking service.</value>
		[Inject]
		public ITrackingService trackingService { get; set; }

		/// <summary>
		/// On register.
		/// </summary>
		public override void OnRegister()
		{
			view.dispatcher.AddListener(UpgradeButtonEvent.Upgrade, OnUpgrade);
			Init();
		}

		private void Init()
		{
			VehicleStateVo stateVO = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
			// This indexer needs the current vehicle's upgrade map to contain this button's type.
			UpgradeVo currentValue = vehicleModel.CurrentVehicle.UpdrageMap[view.Type];

			// For a vehicle the player does not own, the level, price and disabled state are left
			// as they were.
			if (stateVO == null)
			{
				return;
			}

			if (stateVO.Updrages.ContainsKey(view.Type))
			{
				view.Level = stateVO.Updrages[view.Type];
				// A level equal to the length of the price list means every level is bought, so
				// the button is shown as full.
				if (view.Level == currentValue.PriceList.Count)
				{
					view.Disabled = true;
				}
				else
				{
					view.Price = currentValue.PriceList[view.Level].ToString();
				}
			}
			else
			{
				// With no saved entry for this type, the level is shown as 0 with the first price.
				view.Level = 0;
				view.Price = currentValue.PriceList[0].ToString();
			}
		}

		private void OnUpgrade()
		{
			if (view.Disabled)
			{
				return;
			}

			UpgradeVo currentValue = vehicleModel.CurrentVehicle.UpdrageMap[view.Type];

			// PriceList[Level] is the cost of the next level; level 2 costs PriceList[2] and leads
			// to level 3.
			if (playerModel.HasCash(currentValue.PriceList[view.Level]))
			{
				dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);

				string label = LanguageManager.Instance.GetTextValue(view.Type.ToString());
				screenModel.PanelName = PanelName.PurchaseUpgrade;
				screenModel.ClearCallbacks();
				screenModel.OnConfirm = OnConfirmPurchase;
				// The panel shows the level to be bought, which is one above the current level.
				screenModel.Title = string.Format(LanguageManager.Instance.GetTextValue("UpgradeBuyTitle"),
					label, view.Level + 1);
				screenModel.Description = string.Format(
					LanguageManager.Instance.GetTextValue("UpgradeBuyDescription"),
					label, view.Level + 1, currentValue.PriceList[view.Level]
					);
				screenModel.ButtonLabel = currentValue.PriceList[view.Level].ToString();
				dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.PurchasePanel);
			}
			else
			{
				dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
				screenModel.ShowEarnCoinPanel(OnConfirmEarnCoin);
			}
		}

		private void OnConfirmPurchase()
		{
			// This needs the vehicle to be owned; a type with no entry yet counts as level 0.
			int level;
			playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id).Updrages.TryGetValue(view.Type, out level);
			UpgradeVo currentValue = vehicleModel.CurrentVehicle.UpdrageMap[view.Type];

			// The price is read from the view's level, while the new level is counted from the
			// saved state.
			if (playerModel.CashOut(currentValue.PriceList[view.Level]))
			{
				level++;

				trackingService.Purchase(ProductType.Upgrade.ToString(),
					CurrencyType.Coin.ToString(),
					currentValue.PriceList[view.Level]);

				trackingService.Event(ProductType.Upgrade.ToString(),
					currentValue.Type.ToString(),
					level.ToString(),
					currentValue.PriceList[view.Level]);

				playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id).Updrages[view.Type] = level;
				dispatcher.Dispatch(GameEvent.SaveGame);
				// Init refreshes the level, price or full state after the save.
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
			dispatcher.Dispatch(AdEvent.ShowRewardedAd, RewardType.Coin);
		}

		/// <summary>
		/// On remove.
		/// </summary>
		public override void OnRemove()
		{
			view.dispatcher.RemoveListener(UpgradeButtonEvent.Upgrade, OnUpgrade);
		}
	}
}
