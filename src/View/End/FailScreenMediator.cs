/*
 * Drives the fail screen: on registration it picks an icon for the recorded fail type, then either
 * offers upgrade or purchase advice after enough failures or shows an ad. Button results from
 * FailScreenView arrive as short codes and become level or garage load events, after which the
 * screen destroys itself. While an ad is open the view listener is removed, so clicks made behind
 * the ad are ignored until AdClosed adds it back.
 */
namespace Assets.Scripts.View.End
{
    using Assets.Scripts.Config;
    using Assets.Scripts.Enum;
    using Assets.Scripts.Event;
    using Assets.Scripts.Model;
    using Assets.Scripts.Model.Vo;
    using Assets.Scripts.Service;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class FailScreenMediator : EventMediator
    {
        [Inject]
        public FailScreenView view { get; set; }

        [Inject]
        public IAdService adService { get; set; }

        [Inject]
        public IInHouseAdService inHouseAdService { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(FailScreenView.ResultEvent, OnResult);
            dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);
            dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);

            // Fail types with no case here keep whatever sprite the Icon already has.
            switch (gameModel.FailType)
            {
                case FailType.Stuck:
                    view.Icon.sprite = Resources.Load<Sprite>("GUI/Sprites/damagedIcon");
                    break;
                case FailType.Fuel:
                    view.Icon.sprite = Resources.Load<Sprite>("GUI/Sprites/fuelCanIcon");
                    break;
                case FailType.Fall:
                    view.Icon.sprite = Resources.Load<Sprite>("GUI/Sprites/explosionIcon");
                    break;
            }

            var vehicle = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
            var showAd = true;

            // Once the counter reaches the configured threshold it is reset to zero whether or not
            // advice is shown, and advice replaces the ad for this screen. Upgrade advice takes
            // precedence over purchase advice when both could apply.
            if (playerModel.FailCount >= GameConfig.UpgradeAdviceAfterFailCount)
            {
                playerModel.FailCount = 0;

                if (vehicle.Upgradable)
                {
                    showAd = false;
                    screenModel.ShowBasicAlert("UpgradeAdvicePanelTitle", "UpgradeAdvicePanelDescription", "upgradeIcon", OnConfirmUpgrade);
                }
                else if (playerModel.PurchaseAvailable(vehicleModel.Count))
                {
                    showAd = false;
                    screenModel.ShowBasicAlert("PurchaseAdvicePanelTitle", "PurchaseAdvicePanelDescription", "purchaseIcon", OnConfirmPurchase);
                }
            }

            // The timer-based interstitial is tried first; the in-house ad is shown only when
            // ShowInterstitial reports false.
            if (showAd && !adService.ShowInterstitial(AdShowType.Timer))
            {
                inHouseAdService.Show();
            }
        }

        private void OnConfirmUpgrade()
        {
            dispatcher.Dispatch(GameEvent.LoadGarage, GameElement.UpgradeScreen);
        }

        private void OnConfirmPurchase()
        {
            // Scans ids upward from the current vehicle to the first one the player does not own;
            // with ids 0, 1 and 2 owned and 1 current, id 3 is selected before the garage loads.
            var id = vehicleModel.CurrentVehicle.Id;

            while (playerModel.GetVehicleById(id) != null)
                id++;

            vehicleModel.SetById(id);
            dispatcher.Dispatch(GameEvent.LoadGarage);
        }

        private void OnAdClosed()
        {
            view.dispatcher.AddListener(FailScreenView.ResultEvent, OnResult);
        }

        private void OnAdOpening()
        {
            view.dispatcher.RemoveListener(FailScreenView.ResultEvent, OnResult);
        }

        private void OnResult(IEvent payload)
        {
            if ((short)payload.data == FailScreenView.Retry)
            {
                dispatcher.Dispatch(GameEvent.LoadLevel);
            }
            else if ((short)payload.data == FailScreenView.Garage)
            {
                dispatcher.Dispatch(GameEvent.LoadGarage);
            }
            else if ((short)payload.data == FailScreenView.Upgrade)
            {
                dispatcher.Dispatch(GameEvent.LoadGarage, GameElement.UpgradeScreen);
            }

            // Reached for every payload, including codes that match no branch.
            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(FailScreenView.ResultEvent, OnResult);
            dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);
            dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
        }
    }
}
