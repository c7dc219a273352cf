/*
 * Shows the sprite held in the screen model and, on the panel's result, calls the screen model's
 * confirm or cancel callback before destroying the panel.
 */
using Assets.Scripts.Model;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Panel
{
	public class AdPanelMediator : EventMediator
	{
		[Inject]
		public AdPanelView view { get; set; }

		[Inject]
		public IScreenModel screenModel { get; set; }
		

		public override void OnRegister()
		{
			view.dispatcher.AddListener(AdPanelView.ResultEvent, OnResult);
			view.Image.sprite = screenModel.Sprite;
		}

		private void OnResult(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
		{
			// Any code other than Confirm, including Cancel from the Escape key, runs OnCancel;
			// both callbacks are called without a null check, so the opener sets both.
			if ((short)payload.data == AdPanelView.Confirm)
			{
				screenModel.OnConfirm();
			}
			else
			{
				screenModel.OnCancel();
			}

			Destroy(gameObject);
		}

		public override void OnRemove()
		{
			// Removing the listener when the mediator is removed stops a destroyed panel from
			// receiving results.
			view.dispatcher.RemoveListener(AdPanelView.ResultEvent, OnResult);
		}
	}
}
