/*
 * Finishes a rewarded ad once it closes: it credits the player with the ad service's current
 * reward amount and plays a sound. It then fills the shared screen model with a congratulations
 * alert and opens it, saves the game and hides the loader.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service;
using SmartLocalization;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Ad
{
    public class AdClosedCommand : EventCommand
    {

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public IAdService adService { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
			
            // With a reward of zero or less, nothing is credited, shown or saved; only the loader
            // is hidden below.
            if (adService.CurrentRewardAmount > 0)
            {
                playerModel.CashIn(adService.CurrentRewardAmount);
                dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.CashIn);

                screenModel.Icon = "infoIcon";
                screenModel.Title = LanguageManager.Instance.GetTextValue("Congrats");
                screenModel.Description = string.Format(LanguageManager.Instance.GetTextValue("EarnCoinDescription"), adService.CurrentRewardAmount);
                screenModel.ButtonLabel = LanguageManager.Instance.GetTextValue("ConfirmButton");
                screenModel.CancelButtonLabel = string.Empty;
                // Callbacks are cleared before any new one is set, so a confirm handler left by an
                // earlier panel does not fire from this alert.
                screenModel.ClearCallbacks();
                // When the screen model's LoadLevel flag is set, confirming the alert goes on to
                // load the level; otherwise confirming only closes it.
                if (screenModel.LoadLevel)
                {
                    screenModel.OnConfirm = () => dispatcher.Dispatch(GameEvent.LoadLevel);
                }
                dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.AlertPanel);
                dispatcher.Dispatch(GameEvent.SaveGame);
            }
            // Runs on both paths, so the loader never stays up after an ad closes.
            dispatcher.Dispatch(ScreenEvent.HideLoader);
        }
    }
}
