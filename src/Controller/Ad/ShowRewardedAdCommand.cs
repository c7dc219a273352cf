/*
 * Shows a rewarded video when the ad service reports a connection. Without one, it fills the
 * shared screen model with a no-connection alert and opens it. The reward itself is handled later
 * by AdClosedCommand.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using Assets.Scripts.Service;
using UnityEngine;
using strange.extensions.command.impl;
using Assets.Scripts.Event;
using SmartLocalization;

namespace Assets.Scripts.Controller.Ad
{
    public class ShowRewardedAdCommand : EventCommand
    {
        [Inject]
        public IAdService adService { get; set; }
        [Inject]
        public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            if (adService.HasConnection)
            {
                adService.ShowRewardBasedVideo();
            }
            else
            {
                screenModel.Icon = "infoIcon";
                screenModel.Title = LanguageManager.Instance.GetTextValue("NoConnection");
                screenModel.Description = LanguageManager.Instance.GetTextValue("NoConnectionDescription");
                screenModel.ButtonLabel = LanguageManager.Instance.GetTextValue("ConfirmButton");
                screenModel.CancelButtonLabel = string.Empty;
                // The alert has no cancel label and no callbacks, so confirming only closes it;
                // stale handlers from a previous panel are cleared first.
                screenModel.ClearCallbacks();
                dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.AlertPanel);
            }
        }
    }
}
