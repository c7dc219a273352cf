/*
 * Holds the text, icons and callbacks of the shared alert and confirm panels, plus screen flags
 * kept for other code. Each Show method fills title, description, button labels and icons from
 * localization keys, and stores the OnConfirm and OnCancel callbacks. Only then does it dispatch
 * OpenPanel with AlertPanel or ConfirmPanel, so the panel finds the values already set. A Show
 * method leaves untouched any field it does not set; for example, ShowBasicAlert does not set
 * ButtonIcon, so that field keeps what an earlier call left.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using SmartLocalization;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.context.api;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public class ScreenModel : IScreenModel
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        /// <summary>
        /// Uses the "infoIcon" icon and a confirm action that does nothing.
        /// </summary>
        public void ShowBasicAlert(string titleKey, string descriptionKey)
        {
            ShowBasicAlert(titleKey, descriptionKey, "infoIcon");
        }

        /// <summary>
        /// Cancel always does nothing in this alert. The labels come from the ConfirmButton and
        /// ThanksButton keys, and the dispatch comes last so the panel reads the filled fields.
        /// </summary>
        public void ShowBasicAlert(string titleKey, string descriptionKey, string icon, PanelCallback onConfirmCallback)
        {
            OnConfirm = onConfirmCallback;
            OnCancel = DoNothing;
            Icon = icon;
            Title = LanguageManager.Instance.GetTextValue(titleKey);
            Description = LanguageManager.Instance.GetTextValue(descriptionKey);
            ButtonLabel = LanguageManager.Instance.GetTextValue("ConfirmButton");
            CancelButtonLabel = LanguageManager.Instance.GetTextValue("ThanksButton");
            dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.AlertPanel);
        }

        public void ShowBasicAlert(string titleKey, string descriptionKey, string icon)
        {
            ShowBasicAlert(titleKey, descriptionKey, icon, DoNothing);
        }

        public void ShowEarnCoinPanel() 
        {
            ShowEarnCoinPanel(DoNothing);
        }

        /// <summary>
        /// Cancel defaults to the no-op callback.
        /// </summary>
        public void ShowEarnCoinPanel(PanelCallback onConfirmCallback) 
        {
            ShowEarnCoinPanel(onConfirmCallback, DoNothing);
        }

        /// <summary>
        /// Confirm and cancel come from the caller; the button shows the EarnCoinButton text with
        /// the "coinIcon" icon.
        /// </summary>
        public void ShowEarnCoinPanel(PanelCallback onConfirmCallback, PanelCallback onCancelCallback) 
        {
            OnConfirm = onConfirmCallback;
            OnCancel = onCancelCallback;
            Icon = "errorIcon";
            Title = LanguageManager.Instance.GetTextValue("EarnCoinPanelTitle");
            Description = LanguageManager.Instance.GetTextValue("EarnCoinPanelDescription");
            ButtonLabel = LanguageManager.Instance.GetTextValue("EarnCoinButton");
            ButtonIcon = "coinIcon";

            dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.ConfirmPanel);
        }

        /// <summary>
        /// Puts both callbacks back to the no-op, so a callback from an earlier panel cannot fire
        /// again.
        /// </summary>
        public void ClearCallbacks()
        {
            Debug.Log("ClearCallbacks");
            OnConfirm = DoNothing;
            OnCancel = DoNothing;
        }

        /// <summary>
        /// Confirm dispatches BuyFuel with true, and cancel dispatches LoadGarage. The price itself
        /// is the button label; for example, 40 shows "40".
        /// </summary>
        public void ShowBuyFuelPanel(int fuelPrice)
        {
            OnConfirm = () =>
            { 
                dispatcher.Dispatch(GameEvent.BuyFuel, true);
            };

            OnCancel = () =>
            {
                dispatcher.Dispatch(GameEvent.LoadGarage);
            };

            Icon = "fuelCanIcon";
            Title = LanguageManager.Instance.GetTextValue("BuyFuelTitle");
            Description = LanguageManager.Instance.GetTextValue("BuyFuelDescription");
            ButtonLabel = fuelPrice.ToString();
            ButtonIcon = "coinIcon";

            dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.ConfirmPanel);
        }

        public GameElement Current { set; get; }

        public GameElement Previous { set; get; }

        public bool ShowSuccessAd { get; set; }

        public bool RateUsAdviced { get;set; }

        /// <summary>
        /// Set by every Show method and reset by ClearCallbacks; it stays null until one of these
        /// runs.
        /// </summary>
        public PanelCallback OnConfirm
        {
            get; set;
        }

        public PanelCallback OnCancel
        {
            get; set;
        }

        public string Title { get; set; }

        public string Description { get; set; }

        public string ButtonLabel { get; set; }

        public string ButtonIcon { get; set; }

        public bool ShowCoin { get; set; }

       public string Icon { get; set; }

        public bool LoadLevel { get; set; }

        public string CancelButtonLabel { get; set; }

        public Sprite Sprite { get; set; }

        public Canvas Canvas { get; set; }

        public PanelName PanelName { get; set; }

        public bool FirstLevel { get; set; }

        public bool HUDCounter { get; set; }

        /// <summary>
        /// The no-op used as the default for every callback these methods set.
        /// </summary>
        private static void DoNothing()
        {

        }
    }
}
