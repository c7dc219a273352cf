/*
 * Asks the player to confirm quitting. It fills the shared screen model with the quit panel's
 * name, icon, localized texts and a confirm handler, then dispatches OpenPanel for ConfirmPanel.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using SmartLocalization;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Base
{
    public class QuitCommand : EventCommand
    {
        [Inject] public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            screenModel.PanelName = PanelName.QuitAppInfo;
            // Removes callbacks that an earlier panel left on the shared model before this panel's
            // confirm handler is set.
            screenModel.ClearCallbacks();
            screenModel.OnConfirm = onConfirmCallback;
            screenModel.Icon = "errorIcon";
            screenModel.Title = LanguageManager.Instance.GetTextValue("QuitGame");
            screenModel.Description = LanguageManager.Instance.GetTextValue("Sure");
            screenModel.ButtonLabel = LanguageManager.Instance.GetTextValue("ConfirmButton");
            screenModel.CancelButtonLabel = LanguageManager.Instance.GetTextValue("CancelButton");
            dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.ConfirmPanel);
        }

        /// <summary>
        /// Set as OnConfirm, so it runs only when the player confirms; Application.Quit then ends
        /// the app.
        /// </summary>
        private void onConfirmCallback()
        {
            Application.Quit();
        }
    }
}
