/*
 * Handles the rate-us prompt: registering marks in the screen model that the prompt has been
 * shown, and each result may turn the prompt off for good, open the store page, and always
 * announces that the prompt closed before destroying it.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Panel
{
	public class RateUsPanelMediator : EventMediator
	{
		[Inject]
		public RateUsPanelView view { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }

		[Inject]
		public IScreenModel screenModel { get; set; }

		public override void OnRegister()
		{
			view.dispatcher.AddListener(RateUsPanelView.ResultEvent, OnResult);

			// Set as soon as the panel registers, whatever the player later chooses.
			screenModel.RateUsAdviced = true;
		}

		private void OnResult(IEvent payload)
		{
			dispatcher.Dispatch(GameEvent.PlayAudio, Enum.AudioClipType.Click);

			// Rate and Dontask both clear ShowRateUs and save it; Later, which Escape also sends,
			// leaves the setting unchanged so the prompt can return.
			if ((short)payload.data == RateUsPanelView.Rate)
			{
				playerModel.Settings.ShowRateUs = false;
				dispatcher.Dispatch(GameEvent.SaveGame);

				// Opens the store page for this app's bundle identifier through the market:
				// scheme.
				Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
			}
			else if ((short)payload.data == RateUsPanelView.Dontask)
			{
				playerModel.Settings.ShowRateUs = false;
				dispatcher.Dispatch(GameEvent.SaveGame);
			}
			// RateUsClosed is dispatched for every choice, so listeners can resume whatever waited
			// on the prompt.
			dispatcher.Dispatch(ScreenEvent.RateUsClosed);
			Destroy(gameObject);
		}

		public override void OnRemove()
		{
			view.dispatcher.RemoveListener(RateUsPanelView.ResultEvent, OnResult);
		}
	}
}
