/*
 * Declares the screen state and the content that the shared alert and confirm panels show. Callers
 * fill the title, description, labels, icons, sprite and the confirm or cancel actions, then open
 * the panel. Each ShowBasicAlert and ShowEarnCoinPanel overload adds one more argument to the one
 * before it.
 */
using Assets.Scripts.Enum;
using UnityEngine;

namespace Assets.Scripts.Model
{
    /// <summary>
    /// Screen state and the content of the shared alert and confirm panels.
    /// </summary>
    public interface IScreenModel
    {
        void ShowBasicAlert(string titleKey, string descriptionKey);
        void ShowBasicAlert(string titleKey, string descriptionKey, string icon);
        void ShowBasicAlert(string titleKey, string descriptionKey, string icon, PanelCallback onConfirmCallback);
        void ShowEarnCoinPanel();
        void ShowEarnCoinPanel(PanelCallback onConfirmCallback);
        void ShowEarnCoinPanel(PanelCallback onConfirmCallback, PanelCallback onCancelCallback);
        /// <summary>
        /// InHouseAdService calls this first, then sets Sprite, sets OnConfirm only when it has a
        /// server address, and then dispatches OpenPanel.
        /// </summary>
        void ClearCallbacks();
        void ShowBuyFuelPanel(int fuelPrice);
        GameElement Current { get; set; }
        GameElement Previous { get; set; }
        bool ShowSuccessAd { get; set; }
        bool RateUsAdviced { get; set; }
        PanelCallback OnConfirm { get; set; }
        PanelCallback OnCancel { get; set; }
        string Title { get; set; }
        string Description { get; set; }
        string ButtonLabel { get; set; }
        string ButtonIcon { get; set; }
        bool ShowCoin { get; set; }
        string Icon { get; set; }
        bool LoadLevel { get; set; }
        string CancelButtonLabel { get; set; }
        Sprite Sprite { get; set; }
        Canvas Canvas { get; set; }
        PanelName PanelName { get; set; }
        bool FirstLevel { get; set; }
        bool HUDCounter { get; set; }
    }
}
