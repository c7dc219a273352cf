/*
 * Connects the garage screen to the game models. It fills the view with the current vehicle's
 * name, selection mark, upgrade sliders, fuel and price, and turns the view's button codes into
 * dispatched game, ad and screen events. OnRegister subscribes to the view's two events and to
 * coin, vehicle and ad events on the shared dispatcher, then draws the coin count and the vehicle
 * once. Buying goes through a confirm panel whose callback spends the coins, records the vehicle
 * and redraws. Each result that asks for another screen then destroys this screen's GameObject.
 */
#region

using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service;
using SmartLocalization;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

#endregion

namespace Assets.Scripts.View.Menu
{
    public class GarageScreenMediator : EventMediator
    {
        #region Public properties

        [Inject]
        public GarageScreenView view { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public ITrackingService trackingService { get; set; }

        #endregion

        #region Public methods

        // Use this for initialization
        public override void OnRegister()
        {
            // The view raises ResultEvent for screen-level buttons and VehicleEvent for fuel and
            // browsing; both carry a short code defined in GarageScreenView.
            view.dispatcher.AddListener(GarageScreenView.ResultEvent, OnResult);
            view.dispatcher.AddListener(GarageScreenView.VehicleEvent, OnVehicle);
            // Listeners on the context-wide dispatcher; each one has a matching RemoveListener in
            // OnRemove.
            dispatcher.AddListener(GameEvent.VehicleChanged, OnVehicleChanged);
            dispatcher.AddListener(GameEvent.CoinChanged, OnCoinChanged);
            dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
            dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);

            view.Coin = playerModel.Coin;
            // Draws the current vehicle at once instead of waiting for the first VehicleChanged
            // event.
            OnVehicleChanged();
        }

        private void OnAdOpening()
        {
            // Hides the whole screen while an ad is open; OnAdClosed shows it again.
            gameObject.SetActive(false);
        }

        private void OnAdClosed()
        {
            gameObject.SetActive(true);
        }

        private void OnCoinChanged()
        {
            view.Coin = playerModel.Coin;
        }

        private void OnVehicleChanged()
        {
            // Null when the player does not own the current vehicle; that null decides between the
            // shop layout and the owned layout below.
            var vehicleStateVo = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
            view.Name = vehicleModel.CurrentVehicle.Name;
            view.SelectedIcon.SetActive(playerModel.SelectedCarId == vehicleModel.CurrentVehicle.Id);

            // Each slider is scaled to the highest value that upgrade type can reach and first set
            // to the vehicle's base value; for an owned vehicle the branch below overwrites the
            // value with its upgraded one.
            view.EngineSlider.maxValue = vehicleModel.UpgradeMaxValueByType(UpgradeType.Engine);
            view.EngineSlider.value = vehicleModel.CurrentVehicleUpgradeBaseValueByType(UpgradeType.Engine);

            view.BrakesSlider.maxValue = vehicleModel.UpgradeMaxValueByType(UpgradeType.Brakes);
            view.BrakesSlider.value = vehicleModel.CurrentVehicleUpgradeBaseValueByType(UpgradeType.Brakes);

            view.TiresSlider.maxValue = vehicleModel.UpgradeMaxValueByType(UpgradeType.Tires);
            view.TiresSlider.value = vehicleModel.CurrentVehicleUpgradeBaseValueByType(UpgradeType.Tires);

            if (vehicleStateVo == null)
            {
                // An unowned vehicle shows its price and hides the upgrade button; passing 100 as
                // the fuel percent hides the fuel button in SetFuelValues.
                view.SetFuelValues(100, 0);
                view.Price = vehicleModel.CurrentVehicle.Price;
                view.UpgradeButton.SetActive(false);
            }
            else
            {
                view.EngineSlider.value = vehicleModel.CurrentVehicleUpgradeValueByType(UpgradeType.Engine,
                                                                                         vehicleStateVo);
                view.BrakesSlider.value = vehicleModel.CurrentVehicleUpgradeValueByType(UpgradeType.Brakes,
                                                                                        vehicleStateVo);
                view.TiresSlider.value = vehicleModel.CurrentVehicleUpgradeValueByType(UpgradeType.Tires,
                                                                                       vehicleStateVo);
                view.UpgradeButton.SetActive(true);
                // A price of 0 makes the view's Price setter hide the price panel, so an owned
                // vehicle shows no buy price.
                view.Price = 0;
                view.SetFuelValues(vehicleStateVo.FuelPercent, vehicleStateVo.FuelPrice);
            }
        }

        private void OnVehicle(IEvent payload)
        {
            // The view boxes these codes as shorts, so the payload is unboxed with a short cast;
            // VehicleEvent carries Fuel, Previous or Next.
            switch ((short)payload.data)
            {
                // Buy Fuel
                case GarageScreenView.Fuel:
                    dispatcher.Dispatch(GameEvent.BuyFuel);
                    // Redraws after dispatching BuyFuel so the fuel percent and price are read
                    // again from the player model.
                    OnVehicleChanged();
                    break;
                // Pre Vehicle
                case GarageScreenView.Previous:
                    dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
                    dispatcher.Dispatch(ScreenEvent.ShowLoader);
                    // Browsing does not call OnVehicleChanged here; the screen is refreshed
                    // through its VehicleChanged listener.
                    vehicleModel.PreVehicle();
                    break;
                // Nex Vehicle
                case GarageScreenView.Next:
                    dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
                    dispatcher.Dispatch(ScreenEvent.ShowLoader);
                    vehicleModel.NextVehicle();
                    break;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Acts only when the current vehicle is not owned, so Buy on an owned vehicle does
        /// nothing. With enough coins it fills the shared screen model and opens the confirm panel;
        /// otherwise it plays an invalid click and offers the earn-coin panel.
        /// </summary>
        private void Buy()
        {
            var vehicleStateVo = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);

            if (vehicleStateVo == null)
            {
                var price = vehicleModel.CurrentVehicle.Price;

                if (playerModel.HasCash(price))
                {
                    // The confirm panel takes its content from these screen-model fields, so they
                    // are all set before OpenPanel is dispatched; OnConfirm is the callback that
                    // performs the purchase.
                    screenModel.OnConfirm = OnConfirmPurchase;
                    screenModel.Icon = "infoIcon";
                    screenModel.Title = vehicleModel.CurrentVehicle.Name.ToUpper();
                    screenModel.Description = LanguageManager.Instance.GetTextValue("Sure");
                    screenModel.ButtonLabel = vehicleModel.CurrentVehicle.Price.ToString();
                    screenModel.ButtonIcon = "coinIcon";
                    dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.ConfirmPanel);
                }
                else
                {
                    dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
                    screenModel.ShowEarnCoinPanel(OnConfirmEarnCoin);
                }
            }
        }

        private void OnConfirmPurchase()
        {
            // The result of CashOut decides the purchase, not the earlier HasCash check in Buy. On
            // success the purchase is tracked, an owned-vehicle record is added, the game is saved
            // and the screen redrawn, which switches it to the owned layout.
            if (playerModel.CashOut(vehicleModel.CurrentVehicle.Price))
            {
                trackingService.Purchase(vehicleModel.CurrentVehicle.Name, ProductCategory.Car, vehicleModel.CurrentVehicle.Price);
                playerModel.AddVehicle(new VehicleStateVo(vehicleModel.CurrentVehicle.Id));
                dispatcher.Dispatch(GameEvent.SaveGame);
                OnVehicleChanged();
            }
            else
            {
                dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
                screenModel.ShowEarnCoinPanel(OnConfirmEarnCoin);
            }
        }

        /// <summary>
        /// Passed as the earn-coin panel's confirm callback; it requests a rewarded ad.
        /// </summary>
        private void OnConfirmEarnCoin()
        {
            dispatcher.Dispatch(AdEvent.ShowRewardedAd);
        }

        private void OnResult(IEvent payload)
        {
            // Codes that return keep this screen alive; codes that break fall through to Destroy
            // below.
            switch ((short)payload.data)
            {
                // Select car
                case GarageScreenView.Select:
                    // Only an owned vehicle can be selected; selecting stores its id, saves and
                    // moves to the level screen.
                    var vehicleStateVo = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
                    if (vehicleStateVo == null)
                    {
                        dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.InvalidClick);
                        return;
                    }
                    else
                    {
                        playerModel.SelectedCarId = vehicleModel.CurrentVehicle.Id;
                        dispatcher.Dispatch(GameEvent.SaveGame);
                        dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
                        dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LevelScreen);
                        break;
                    }
                    
                // Buy car
                case GarageScreenView.Buy:
                    // Buy leaves the garage open whether or not a purchase follows.
                    Buy();
                    return;
                // Earn coin
                case GarageScreenView.EarnCoin:
                    dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
                    dispatcher.Dispatch(AdEvent.ShowRewardedAd);
                    return;
                // Open Upgrade Screen
                case GarageScreenView.Upgrade:
                    dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
                    dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.UpgradeScreen);
                    break;
                // Open Settings Screen
                case GarageScreenView.Settings:
                    dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
                    dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SettingsScreen);
                    break;
                case GarageScreenView.Quit:
                    dispatcher.Dispatch(GameEvent.Quit);
                    return;
            }

            // Reached after Select of an owned vehicle, Upgrade or Settings, each of which has
            // already asked for another screen.
            Destroy(gameObject);
        }

        public override void OnRemove()
        {
            // Removes exactly the six listeners added in OnRegister.
            view.dispatcher.RemoveListener(GarageScreenView.ResultEvent, OnResult);
            view.dispatcher.RemoveListener(GarageScreenView.VehicleEvent, OnVehicle);
            dispatcher.RemoveListener(GameEvent.VehicleChanged, OnVehicleChanged);
            dispatcher.RemoveListener(GameEvent.CoinChanged, OnCoinChanged);
            dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
            dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);
        }

        #endregion
    }
}
