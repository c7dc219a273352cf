using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.Service.Ad;
using Assets.Scripts.Service.Tracking;
using JetBrains.Annotations;
using SmartLocalization;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.View.Menu.Garage
{
	/// <summary>
	/// Car shop mediator.
	/// </summary>
	public class CarShopMediator : EventMediator
	{
		/// <summary>
		/// Gets or sets the view.
		/// </summary>
		/// <value>The view.</value>
		[Inject]
		public CarShopView view { get; set; }

		/// <summary>
		/// Gets or sets the model.
		/// </summary>
		/// <value>The model.</value>
		[Inject]
		public IGameModel gameModel { get; set; }

		/// <summary>
		/// Gets or sets the screen model.
		/// </summary>
		/// <value>The screen model.</value>
		[Inject]
		public IScreenModel screenModel { get; set; }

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
		/// Gets or sets the net connection service.
		/// </summary>
		/// <value>The net connection service.</value>
		[Inject]
		public INetConnectionService netConnectionService { get; set; }

		/// <summary>
		/// Gets or sets the reward model.
		/// </summary>
		/// <value>The reward model.</value>
		[Inject]
		public IRewardModel rewardModel { get; set; }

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
			// Unity also calls this from OnEnable, so the listeners are added only while the
			// object is active; a registration on an inactive object adds nothing and waits for
			// the next enable.
			if (!gameObject.activeSelf)
			{
				return;
			}

			if (view == null)
			{
				return;
			}

			view.dispatcher.AddListener(CarShopEvent.Buy, OnBuy);
			view.dispatcher.AddListener(CarShopEvent.EarnCoin, OnEarnCoin);
			view.dispatcher.AddListener(CarShopEvent.Previous, OnPrevious);
			view.dispatcher.AddListener(CarShopEvent.Next, OnNext);
			view.dispatcher.AddListener(CarShopEvent.Gift, OnGift);
			view.dispatcher.AddListener(CarShopEvent.Photo, OnPhoto);

			dispatcher.AddListener(GameEvent.VehicleChanged, OnVehicleChanged);
			dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
			dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);
			dispatcher.AddListener(NetConnectionEvent.StatusChanged, OnNetStatusChanged);

			// These run once at registration so the gift button and the sliders show the current
			// state before any event arrives.
			OnNetStatusChanged();
			OnVehicleChanged();
		}

		private void OnNetStatusChanged()
		{
			view.GiftButton.SetActive(netConnectionService.Available);

			// The countdown starts only when the connection is available and the reward is not yet
			// ready; otherwise the timer label keeps its last value.
			if (netConnectionService.Available)
			{
				view.GiftTime = rewardModel.RemainingTime;

				if (!rewardModel.IsReady)
				{
					StartCoroutine(TickTime());
				}
			}

			// The reward amount label is refreshed whether or not the connection is available.
			view.RewardAmountLabel.text = GameConfig.RewardCoinAmount.ToString();
		}

		[UsedImplicitly]
		private void OnEnable()
		{
			OnRegister();
		}

		[UsedImplicitly]
		private void OnDisable()
		{
			OnRemove();
			// Kept while hidden, so the shop shows again when the ad that hid it closes; released
			// when the mediator is removed at destroy.
			dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
		}

		private IEnumerator TickTime()
		{
			// WaitForSecondsRealtime ignores Time.timeScale, so the countdown keeps ticking while
			// the game is paused or slowed.
			yield return new WaitForSecondsRealtime(1);

			view.GiftTime = rewardModel.RemainingTime;

			// Each tick schedules the next one until the reward is ready, so a single call keeps
			// the countdown running.
			if (!rewardModel.IsReady)
			{
				StartCoroutine(TickTime());
			}
		}

		private void OnPhoto(IEvent payload)
		{
			dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.PhotoScreen);
		}

		private void OnGift(IEvent payload)
		{
			dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.DailyRewardScreen);
		}

		private void OnNext(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
			dispatcher.Dispatch(ScreenEvent.ShowLoader);
			vehicleModel.NextVehicle();
		}

		private void OnPrevious(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
			dispatcher.Dispatch(ScreenEvent.ShowLoader);
			vehicleModel.PreVehicle();
		}

		/// <summary>
		/// The whole shop object is hidden while an ad is open and shown again when it closes;
		/// because OnEnable and OnDisable call OnRegister and OnRemove, this also drops and re-adds
		/// every listener but AdClosed, which OnDisable keeps.
		/// </summary>
		private void OnAdOpening()
		{
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
		}

		private void OnAdClosed()
		{
			if (gameObject != null)
			{
				gameObject.SetActive(true);
			}
		}

		private void OnVehicleChanged()
		{
			// A null state means the player does not own the current vehicle.
			VehicleStateVo stateVO = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);

			// Base upgrade values are shown first; for an owned vehicle they are overwritten below
			// with its saved upgrade values.
			view.EngineSlider.maxValue = vehicleModel.UpgradeMaxValueByType(UpgradeType.Engine);
			view.EngineSlider.value = vehicleModel.CurrentVehicleUpgradeBaseValueByType(UpgradeType.Engine);
			view.BrakesSlider.maxValue = vehicleModel.UpgradeMaxValueByType(UpgradeType.Brakes);
			view.BrakesSlider.value = vehicleModel.CurrentVehicleUpgradeBaseValueByType(UpgradeType.Brakes);
			view.TiresSlider.maxValue = vehicleModel.UpgradeMaxValueByType(UpgradeType.Tires);
			view.TiresSlider.value = vehicleModel.CurrentVehicleUpgradeBaseValueByType(UpgradeType.Tires);
			view.FuelTankSlider.maxValue = vehicleModel.UpgradeMaxValueByType(UpgradeType.FuelTank);
			view.FuelTankSlider.value = vehicleModel.CurrentVehicleUpgradeBaseValueByType(UpgradeType.FuelTank);

			if (stateVO == null)
			{
				view.Price = vehicleModel.CurrentVehicle.Price;
			}
			else
			{
				view.EngineSlider.value = vehicleModel.CurrentVehicleUpgradeValueByType(UpgradeType.Engine, stateVO);
				view.BrakesSlider.value = vehicleModel.CurrentVehicleUpgradeValueByType(UpgradeType.Brakes, stateVO);
				view.TiresSlider.value = vehicleModel.CurrentVehicleUpgradeValueByType(UpgradeType.Tires, stateVO);
				view.FuelTankSlider.value = vehicleModel.CurrentVehicleUpgradeValueByType(UpgradeType.FuelTank, stateVO);
				// A price of zero makes the view hide the price label and show the photo button.
				view.Price = 0;
			}
		}

		private void OnConfirmPurchase()
		{
			// CashOut is checked again here, because the balance can change between opening the
			// panel and confirming it.
			if (playerModel.CashOut(vehicleModel.CurrentVehicle.Price))
			{
				// The analytics product id joins the product type and vehicle name with an
				// underscore.
				trackingService.Purchase(ProductType.Car.ToString() + "_" + vehicleModel.CurrentVehicle.Name,
					CurrencyType.Coin.ToString(), vehicleModel.CurrentVehicle.Price);
				playerModel.AddVehicle(new VehicleStateVo(vehicleModel.CurrentVehicle.Id));
				// The game is saved before VehicleChanged, and that event refreshes this screen
				// with the newly owned state.
				dispatcher.Dispatch(GameEvent.SaveGame);
				dispatcher.Dispatch(GameEvent.VehicleChanged);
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

		private void OnEarnCoin(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
			dispatcher.Dispatch(AdEvent.ShowRewardedAd, RewardType.Coin);
		}

		private void OnBuy(IEvent payload)
		{
			VehicleStateVo stateVO = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);

			// Buy does nothing for a vehicle the player already owns.
			if (stateVO == null)
			{
				if (playerModel.HasCash(vehicleModel.CurrentVehicle.Price))
				{
					screenModel.PanelName = PanelName.PurchaseCar;
					// The callbacks are cleared before OnConfirm is set, so an earlier panel's
					// handler cannot also run on confirmation.
					screenModel.ClearCallbacks();
					screenModel.OnConfirm = OnConfirmPurchase;
					screenModel.Title = vehicleModel.CurrentVehicle.Name.ToUpper();
					screenModel.Description = LanguageManager.Instance.GetTextValue("Sure");
					screenModel.ButtonLabel = vehicleModel.CurrentVehicle.Price.ToString();
					dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.PurchasePanel);
				}
				else
				{
					dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
					screenModel.ShowEarnCoinPanel(OnConfirmEarnCoin);
				}
			}
		}

		/// <summary>
		/// On remove.
		/// </summary>
		public override void OnRemove()
		{
			// TickTime restarts itself each second, so every running tick is stopped; enabling
			// again restarts the countdown through OnNetStatusChanged.
			StopAllCoroutines();
			view.dispatcher.RemoveListener(CarShopEvent.Buy, OnBuy);
			view.dispatcher.RemoveListener(CarShopEvent.EarnCoin, OnEarnCoin);
			view.dispatcher.RemoveListener(CarShopEvent.Previous, OnPrevious);
			view.dispatcher.RemoveListener(CarShopEvent.Next, OnNext);
			view.dispatcher.RemoveListener(CarShopEvent.Gift, OnGift);
			view.dispatcher.RemoveListener(CarShopEvent.Photo, OnPhoto);
			dispatcher.RemoveListener(GameEvent.VehicleChanged, OnVehicleChanged);
			dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
			dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);
			dispatcher.RemoveListener(NetConnectionEvent.StatusChanged, OnNetStatusChanged);
		}
	}
}
