/*
 * Garage screen view: UI click handlers turn each button into a ResultEvent or VehicleEvent
 * dispatch carrying a short code, and write-only properties and SetFuelValues put the mediator's
 * values into the labels and panels. Pressing Escape dispatches the Quit code.
 */
#region

using JetBrains.Annotations;
using SmartLocalization;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Assets.Scripts.View.Menu
{
    public class GarageScreenView : EventView
    {
        #region Public & internal variables

        internal const string ResultEvent = "RESULT_EVENT";
        internal const string VehicleEvent = "VEHICLE_EVENT";
        /// <summary>
        /// Payload codes for the two events; they are typed short so the dispatched value is boxed
        /// as a short, which the mediator casts back.
        /// </summary>
        internal const short Upgrade = 0;
        internal const short Select = 1;
        internal const short EarnCoin = 2;
        internal const short Settings = 3;
        internal const short Buy = 4;
        internal const short Fuel = 6;
        internal const short Previous = 7;
        internal const short Next = 8;
        internal const short Quit = 9;

        public Text CoinLabel;
        public Text FuelLabel;
        public Text PriceLabel;
        public Text CarNameLabel;
        public Text SelectButtonLabel;
        public Slider EngineSlider;
        public Slider BrakesSlider;
        public Slider TiresSlider;
        public GameObject UpgradeButton;
        public GameObject SelectedIcon;

        #endregion

        #region Public methods & properties

        public int Coin
        {
            set { CoinLabel.text = value.ToString(); }
        }

        public int Price
        {
            set
            {
                // Zero hides the price panel, the label's parent, instead of showing 0; the
                // mediator passes 0 for an owned vehicle.
                if (value != 0)
                {
                    PriceLabel.text = value.ToString();
                    PriceLabel.transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    PriceLabel.transform.parent.gameObject.SetActive(false);
                }
            }
            
        }

        public string Name
        {
            set
            {
                if (value != CarNameLabel.text)
                {
                    CarNameLabel.text = value.ToUpper();
                }
            }
        }

        public void SetFuelValues(int percent, int coinCount)
        {
            // Exactly 100 hides the fuel panel; any other percent fills the localized FuelButton
            // format with the percent and the coin cost as its two arguments.
            if (percent == 100)
            {
                FuelLabel.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                FuelLabel.text = string.Format(LanguageManager.Instance.GetTextValue("FuelButton"), percent, coinCount);
                FuelLabel.transform.parent.gameObject.SetActive(true);
            }
        }

        public void OnFuelClick()
        {
            dispatcher.Dispatch(VehicleEvent, Fuel);
        }

        public void OnSettingsClick()
        {
            dispatcher.Dispatch(ResultEvent, Settings);
        }

        public void OnSelectClick()
        {
            dispatcher.Dispatch(ResultEvent, Select);
        }

        public void OnBuyClick()
        {
            dispatcher.Dispatch(ResultEvent, Buy);
        }

        public void OnUpgradeClick()
        {
            dispatcher.Dispatch(ResultEvent, Upgrade);
        }

        public void OnEarnCoinClick()
        {
            dispatcher.Dispatch(ResultEvent, EarnCoin);
        }

        public void OnCarSelectClick(int value)
        {
            // A value of 1 means Next; every other value, for example -1 or 0, means Previous.
            dispatcher.Dispatch(VehicleEvent, value == 1 ? Next : Previous);
        }

        [UsedImplicitly]
        private void Update()
        {
            // Escape acts as the quit button on this screen.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(ResultEvent, Quit);
            }
        }

        #endregion
    }
}
