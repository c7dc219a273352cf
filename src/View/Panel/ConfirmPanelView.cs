/*
 * Turns the confirm panel's confirm and cancel buttons, and the Escape key, into ResultEvent
 * carrying Confirm or Cancel for the mediator.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Panel
{
	public class ConfirmPanelView : EventView
	{
		internal const string ResultEvent = "RESULT_EVENT";
		internal const short Confirm = 0;
		internal const short Cancel = 1;

		public Text Title;
		public Text Description;
		public Text ButtonLabel;
		public Image ButtonIcon;
		public Image Icon;
		public Text CoinLabel;

		#region Button Events

		public void OnConfirmClick()
		{
			dispatcher.Dispatch(ResultEvent, Confirm);
		}

		public void OnCancelClick()
		{
			dispatcher.Dispatch(ResultEvent, Cancel);
		}

		#endregion

		#region Android specific code

		[JetBrains.Annotations.UsedImplicitly]
		private void Update()
		{
			// Escape, which Unity also reports for the Android back button, counts as Cancel.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				dispatcher.Dispatch(ResultEvent, Cancel);
			}
		}
		#endregion
	}
}
