/*
 * Turns the back button's click into an UpgradeShopEvent.Back dispatch on the view's own
 * dispatcher.
 */
using strange.extensions.mediation.impl;

using Assets.Scripts.Event;
using Assets.Scripts.Enum;

namespace Assets.Scripts.View.Menu.Garage.Upgrade
{
    public class UpgradeShopView : EventView
    {
        public void OnBackClick()
        {
            dispatcher.Dispatch(UpgradeShopEvent.Back);
        }
    }
}
