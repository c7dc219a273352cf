/*
 * Copies the saved player into the injected player model when the back end returns one; otherwise
 * the model keeps the values it already holds. It then applies the player's language, current
 * level, camera mode and car to the other models, and dispatches Inited before LoadGarage.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.BackEnd;
using SmartLocalization;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Init
{
    /// <summary>
    /// Last start step: copies the saved player (or the new-player template) into the player
    /// model, applies its language, level and car, tells the game it is ready and opens the
    /// garage.
    /// </summary>
    public class InitMainCommand : EventCommand
    {
        [Inject] public IBackEndService backEndService { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }

        public override void Execute()
        {
            var saved = backEndService.GetData<PlayerModel>();
            // The fields are copied one by one into the existing model rather than replacing it,
            // because other classes hold the injected instance.
            if (saved != null)
            {
                playerModel.Results = saved.Results;
                playerModel.VehicleMap = saved.VehicleMap;
                playerModel.LastLevelIndex = saved.LastLevelIndex;
                playerModel.SelectedCarId = saved.SelectedCarId;
                playerModel.Settings = saved.Settings;
                playerModel.FailCount = saved.FailCount;
                playerModel.Coin = saved.Coin;
            }

            // A language code that matches no supported language leaves the current language
            // unchanged.
            var culture = LanguageManager.Instance.GetSupportedLanguages().Find(c => c.languageCode == playerModel.Settings.Language);
            if (culture != null) LanguageManager.Instance.ChangeLanguage(culture);
            // The saved index is kept within 1..LevelList.Count; with 12 levels, a saved 0 becomes
            // 1 and a saved 15 becomes 12.
            levelModel.CurrentLevelIndex = Mathf.Clamp(playerModel.LastLevelIndex, 1, levelModel.LevelList.Count);
            vehicleModel.CameraMode = playerModel.Settings.CameraMode;
            vehicleModel.SetById(playerModel.SelectedCarId);

            dispatcher.Dispatch(GameEvent.Inited);
            dispatcher.Dispatch(GameEvent.LoadGarage);
        }
    }
}
