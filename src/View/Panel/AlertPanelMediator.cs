/*
 * Fills the alert panel from the screen model's title, description, button labels and icon name.
 * On the panel's result it plays a click, calls the screen model's confirm or cancel callback and
 * destroys the panel.
 */
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Panel
{
	public class AlertPanelMediator : EventMediator
	{
		[Inject]
		public AlertPanelView view { get; set; }

		[Inject]
		public IScreenModel screenModel { get; set; }

		public override void OnRegister()
		{
			view.dispatcher.AddListener(AlertPanelView.ResultEvent, OnResult);

			view.Title.text = screenModel.Title;
			view.Description.text = screenModel.Description;
			view.ButtonLabel.text = screenModel.ButtonLabel;
			// An empty cancel label hides the whole cancel button by deactivating the label's
			// parent; a null label does not equal string.Empty and takes the else branch.
			if (screenModel.CancelButtonLabel == string.Empty)
			{
				view.CancelButtonLabel.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				view.CancelButtonLabel.text = screenModel.CancelButtonLabel;
			}
			// The icon name is a sprite under GUI/Sprites, e.g. "infoIcon" loads
			// "GUI/Sprites/infoIcon", and SetNativeSize resizes the image to the sprite's own
			// pixel size.
			view.Icon.sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>("GUI/Sprites/" + screenModel.Icon);
			view.Icon.SetNativeSize();
		}

		private void OnResult(IEvent payload)
		{
			dispatcher.Dispatch(Event.GameEvent.PlayAudio, Enum.AudioClipType.Click);

			// Any code other than Confirm runs OnCancel, which is called with no null check.
			if ((short)payload.data == AlertPanelView.Confirm)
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
			view.dispatcher.RemoveListener(AlertPanelView.ResultEvent, OnResult);
		}
	}
}
