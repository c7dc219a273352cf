using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using Assets.Scripts.Enum;
using JetBrains.Annotations;

namespace Assets.Scripts.View.Menu.Garage.Upgrade
{
    /// <summary>
    /// Mediator for the upgrade shop; it hides its own object while an ad plays and shows it again
    /// when the ad closes.
    /// </summary>
    public class UpgradeShopMediator : EventMediator
    {
        [Inject]
        public UpgradeShopView view { get; set; }

        [Inject]
        public Model.IPlayerModel playerModel { get; set; }
        
        [Inject]
        public Model.IVehicleModel vehicleModel { get; set; }



        /// <summary>
        /// Registration is skipped on an inactive object, so listeners only exist while the shop is
        /// shown.
        /// </summary>
        public override void OnRegister()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            view.dispatcher.AddListener(UpgradeShopEvent.Back, OnBack);
            dispatcher.AddListener(Event.AdEvent.AdClosed, OnAdClosed);
            dispatcher.AddListener(Event.AdEvent.AdOpening, OnAdOpening);
        }

        [UsedImplicitly]
        private void OnEnable()
        {
            // Tying registration to OnEnable lets listeners follow each enable and disable, not
            // just the mediator's first registration.
            OnRegister();
        }

        [UsedImplicitly]
        private void OnDisable()
        {
            OnRemove();
            // Kept while hidden, so the shop shows again when the ad that hid it closes; released
            // when the mediator is removed at destroy.
            dispatcher.AddListener(Event.AdEvent.AdClosed, OnAdClosed);
        }

        private void OnBack(IEvent payload)
        {
        }

        private void OnAdOpening(IEvent payload)
        {
            if (gameObject != null)
            {
                // Deactivating the object fires OnDisable, which removes these listeners but keeps
                // AdClosed, so the close reactivates the shop.
                gameObject.SetActive(false);
            }
        }

        private void OnAdClosed(IEvent payload)
        {
            if (gameObject != null)
            {
                gameObject.SetActive(true);
            }
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(UpgradeShopEvent.Back, OnBack);
            dispatcher.RemoveListener(Event.AdEvent.AdClosed, OnAdClosed);
            dispatcher.RemoveListener(Event.AdEvent.AdOpening, OnAdOpening);
        }
    }
}
