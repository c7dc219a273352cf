/*
 * Links the paint shop view to the player and vehicle models. Picking a swatch stores the colour
 * in vehicleModel.Color and announces ChangeColor. Painting charges a flat price, writes that
 * colour into the current vehicle's saved state, reports it to tracking and saves. OnEnable and
 * OnDisable call OnRegister and OnRemove, so the listeners follow the object's active state, and
 * each registration resets the palette to page 0.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Tracking;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Menu.Garage
{
	public class PaintShopMediator : EventMediator
	{
		[Inject]
		public PaintShopView view { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public IVehicleModel vehicleModel { get; set; }

		[Inject]
		public ITrackingService trackingService { get; set; }

		/// <summary>
		/// Flat cost of one paint job, both charged and sent to tracking.
		/// </summary>
		private int _paintPrice = 100;

		public override void OnRegister()
		{
			if (!gameObject.activeSelf)
			{
				return;
			}
			view.dispatcher.AddListener(PaintShopEvent.ChangeColor, OnChangeColor);
			view.dispatcher.AddListener(PaintShopEvent.Paint, OnPaint);
			view.SetPage(0);
		}

		private void OnPaint(IEvent payload)
		{
			// With too little cash the click does nothing.
			if (playerModel.HasCash(_paintPrice))
			{
				playerModel.CashOut(_paintPrice);

				var stateVO = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
				// The colour is stored in the vehicle state as the Color's string form.
				stateVO.Color = vehicleModel.Color.ToString();
				trackingService.Purchase(ProductType.Paint.ToString(),
					CurrencyType.Coin.ToString(), _paintPrice);
				trackingService.Event(ProductType.Paint.ToString(),
					vehicleModel.CurrentVehicle.Name, stateVO.Color, _paintPrice);
				dispatcher.Dispatch(GameEvent.SaveGame);
			}
		}

		private void OnChangeColor(IEvent payload)
		{
			// The payload data must be a Color, or this cast throws.
			vehicleModel.Color = (Color) payload.data;
			dispatcher.Dispatch(GameEvent.ChangeColor);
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
		}

		public override void OnRemove()
		{
			if (!gameObject.activeSelf)
			{
				return;
			}
			view.dispatcher.RemoveListener(PaintShopEvent.ChangeColor, OnChangeColor);
			view.dispatcher.RemoveListener(PaintShopEvent.Paint, OnPaint);
		}
	}
}
