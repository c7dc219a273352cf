/*
 * Asks the player to confirm quitting. It fills the shared screen model with a quit alert whose
 * confirm callback closes the application, then opens the alert panel.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using SmartLocalization;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Game
{
    public class QuitCommand : EventCommand
    {
        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            // Clearing first ensures only the quit handler is attached, not callbacks left by an
            // earlier panel.
            screenModel.ClearCallbacks();
            screenModel.OnConfirm = onConfirmCallback;
            screenModel.Icon = "errorIcon";
            screenModel.Title = LanguageManager.Instance.GetTextValue("QuitGame");
            screenModel.Description = LanguageManager.Instance.GetTextValue("Sure");
            screenModel.ButtonLabel = LanguageManager.Instance.GetTextValue("ConfirmButton");
            // A non-empty cancel label gives the alert a second button, so the player can back out
            // without quitting.
            screenModel.CancelButtonLabel = LanguageManager.Instance.GetTextValue("CancelButton");
            dispatcher.Dispatch(ScreenEvent.OpenPanel, Enum.GameElement.AlertPanel);
        }

        void onConfirmCallback()
        {
            Application.Quit();
        }
    }
}
