/*
 * Relays the fail screen's three buttons as one ResultEvent carrying a short code, which
 * FailScreenMediator maps as 0 retry, 1 garage and 2 upgrade.
 */
namespace Assets.Scripts.View.End
{
    using strange.extensions.mediation.impl;
    using UnityEngine.UI;

    public class FailScreenView : EventView
    {
        internal const string ResultEvent = "RESULT_EVENT";
        internal const short Retry = 0;
        internal const short Garage = 1;
        internal const short Upgrade = 2;

        public Image Icon;

        public void OnRetryClick()
        {
            dispatcher.Dispatch(ResultEvent, Retry);
        }

        public void OnMenuMenuClick()
        {
            dispatcher.Dispatch(ResultEvent, Garage);
        }

        public void OnUpgradeClick()
        {
            dispatcher.Dispatch(ResultEvent, Upgrade);
        }
    }
}
