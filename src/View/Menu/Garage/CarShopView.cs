/*
 * Car shop UI: each button handler dispatches a CarShopEvent on the view's own dispatcher, and the
 * mediator drives the display through the write-only Price and GiftTime setters. Price switches
 * between the price badge and the photo button. GiftTime switches the gift button between a
 * countdown and a ready label with its animation.
 */
using Assets.Scripts.Event;
using JetBrains.Annotations;
using SmartLocalization;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Menu.Garage
{
	public class CarShopView : EventView
	{
		public Text PriceLabel;
		public Text RewardAmountLabel;
		public Slider EngineSlider;
		public Slider BrakesSlider;
		public Slider TiresSlider;
		public Slider FuelTankSlider;
		public GameObject GiftButton;

		public GameObject PhotoButton;

		public int Price
		{
			set
			{
				// A non-zero price shows the price label's parent and hides the photo button; zero
				// (the mediator's value for an owned car) reverses both.
				if (value != 0)
				{
					PriceLabel.text = value.ToString();
					PriceLabel.transform.parent.gameObject.SetActive(true);
					PhotoButton.SetActive(false);
				}
				else
				{
					PriceLabel.transform.parent.gameObject.SetActive(false);
					PhotoButton.SetActive(true);
				}
			}
		}

		public int GiftTime
		{
			set
			{
				if (value == 0)
				{
					// Child 1 of the gift button holds the text and child 0 holds the Animation.
					var text = GiftButton.transform.GetChild(1).GetComponent<Text>();
					text.text = LanguageManager.Instance.GetTextValue("GiftButton");
					// PlayGiftAnim runs one second later and is looked up by name, so renaming it
					// breaks this call.
					Invoke("PlayGiftAnim", 1);
				}
				else
				{
					if (value > 86400)
					{
						// Capped at one day; 86400 seconds is the most ever shown.
						value = 86400;
					}

					var text = GiftButton.transform.GetChild(1).GetComponent<Text>();
					// One second is taken off before formatting, so 3661 shows 01:01:00.
					text.text = TimeSpan.FromSeconds(value - 1).ToString();
					GiftButton.transform.GetChild(0).GetComponent<Animation>().Stop();
				}
			}
		}

		[UsedImplicitly]
		private void PlayGiftAnim()
		{
			GiftButton.transform.GetChild(0).GetComponent<Animation>().Play();
		}

		public void OnFuelClick()
		{
			dispatcher.Dispatch(CarShopEvent.Fuel);
		}

		public void OnBuyClick()
		{
			dispatcher.Dispatch(CarShopEvent.Buy);
		}

		public void OnCarSelectClick(int value)
		{
			// A value of 1 selects the next car; any other value selects the previous one.
			dispatcher.Dispatch(value == 1 ? CarShopEvent.Next : CarShopEvent.Previous);
		}

		public void OnEarnCoinClick()
		{
			dispatcher.Dispatch(CarShopEvent.EarnCoin);
		}

		public void OnGiftClick()
		{
			dispatcher.Dispatch(CarShopEvent.Gift);
		}

		public void OnPhotoClick()
		{
			dispatcher.Dispatch(CarShopEvent.Photo);
		}
	}
}
