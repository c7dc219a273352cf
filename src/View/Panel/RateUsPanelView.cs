/*
 * Turns the rate-us panel's three buttons and the Escape key into ResultEvent with a Rate, Later
 * or Dontask code for the mediator.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Panel
{
	public class RateUsPanelView : EventView
	{
		internal const string ResultEvent = "RESULT_EVENT";
		internal const short Rate = 0;
		/// <summary>
		/// Later is the only code that keeps the prompt enabled for another time.
		/// </summary>
		internal const short Later = 1;
		internal const short Dontask = 2;

		public void OnRateUsClick()
		{
			dispatcher.Dispatch(ResultEvent, Rate);
		}

		public void OnLaterClick()
		{
			dispatcher.Dispatch(ResultEvent, Later);
		}

		/**
		 * User selected not to be asked again
		 */
		public void OnDontAskClick()
		{
			dispatcher.Dispatch(ResultEvent, Dontask);
		}


		#region Android specific code

		[JetBrains.Annotations.UsedImplicitly]
		private void Update()
		{
			// Escape, which Unity also reports for the Android back button, counts as Later rather
			// than Dontask.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				dispatcher.Dispatch(ResultEvent, Later);
			}
		}
		#endregion
	}
}
