/*
 * Fills the confirm panel from the screen model, which the opener sets before dispatching
 * OpenPanel, and shows the player's coin balance unless ShowCoin is false. On the panel's result
 * it runs OnConfirm for Confirm and OnCancel only for Cancel when one is set, then destroys
 * itself.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Panel
{
	public class ConfirmPanelMediator : EventMediator
	{
		[Inject]
		public ConfirmPanelView view { get; set; }

		[Inject]
		public IScreenModel screenModel { get; set; }

		[Inject]
		public IPlayerModel playerModel { get; set; }


		public override void OnRegister()
		{
			view.dispatcher.AddListener(ConfirmPanelView.ResultEvent, OnResult);
			dispatcher.AddListener(GameEvent.CoinChanged, OnCoinChanged);

			view.Title.text = screenModel.Title;
			view.Description.text = screenModel.Description;
			view.ButtonLabel.text = screenModel.ButtonLabel;
			view.Icon.sprite = Resources.Load<Sprite>("GUI/Sprites/" + screenModel.Icon);
			view.Icon.SetNativeSize();
			// The button icon keeps the size laid out in the panel; only the main icon is resized
			// to its sprite.
			view.ButtonIcon.sprite = Resources.Load<Sprite>("GUI/Sprites/" + screenModel.ButtonIcon);

			// The coin label starts at the current balance and follows each CoinChanged.
			OnCoinChanged();
			if(!screenModel.ShowCoin)
			{
				// Deactivating the label's parent hides the whole coin display, though the label
				// is still updated on CoinChanged.
				view.CoinLabel.transform.parent.gameObject.SetActive(false);
			}
		}

		private void OnCoinChanged()
		{
			view.CoinLabel.text = playerModel.Coin.ToString();
		}

		private void OnResult(IEvent payload)
		{
			if ((short)payload.data == ConfirmPanelView.Confirm)
			{
				screenModel.OnConfirm();
			}
			else if ((short)payload.data == ConfirmPanelView.Cancel && screenModel.OnCancel != null)
			{
				screenModel.OnCancel();
			}

			Destroy(gameObject);
		}

		public override void OnRemove()
		{
			view.dispatcher.RemoveListener(ConfirmPanelView.ResultEvent, OnResult);
			// Removing the CoinChanged listener stops updates to the label of a destroyed panel.
			dispatcher.RemoveListener(GameEvent.CoinChanged, OnCoinChanged);
		}
	}
}
