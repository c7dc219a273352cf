using System.Collections;
using Assets.Scripts.Bootstrap;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Load
{
    /// <summary>
    /// Loads the current level: offers fuel first when the tank is empty, then clears the garage,
    /// loads the level's scene and its environment, and asks for the car once both are in place.
    /// </summary>
    public class LoadLevelCommand : EventCommand
    {
        [Inject(ContextKeys.CONTEXT_VIEW)] public GameObject contextView { get; set; }
        [Inject] public ISceneModel sceneModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            var status = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
            // On the way into a level an empty tank is refilled first; BuyFuelCommand and
            // AdClosedCommand dispatch LoadLevel again afterwards.
            screenModel.LoadLevel = status.FuelPercent <= 0;
            if (screenModel.LoadLevel)
            {
                screenModel.ShowBuyFuelPanel(status.FuelPrice);
                return;
            }

            var level = levelModel.CurrentLevel;
            Time.timeScale = 1;
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            sceneModel.Clear(SceneLayer.Garage);
            sceneModel.CarLoaded = false;
            sceneModel.EnvironmentLoaded = string.IsNullOrEmpty(level.Enviroment);
            sceneModel.LevelLoading = true;
            levelModel.LevelView = null;
            sceneModel.LoadScene(level.Bundle, SceneLayer.Level, true);
            if (!sceneModel.EnvironmentLoaded)
            {
                sceneModel.LoadScene(level.Enviroment, SceneLayer.Environment, true);
                sceneModel.LastEnvironment = level.Enviroment;
            }
            Retain();
            contextView.GetComponent<ContextView>().StartCoroutine(WaitForScenes());
        }

        IEnumerator WaitForScenes()
        {
            // The level mediator registers the LevelView once the level scene has started; the
            // environment scene is in when its bootstrap exists.
            while (levelModel.LevelView == null || (!sceneModel.EnvironmentLoaded && Object.FindObjectOfType<EnvironmentBootstrap>() == null))
            {
                yield return null;
            }
            sceneModel.EnvironmentLoaded = true;
            sceneModel.LevelLoading = false;
            dispatcher.Dispatch(GameEvent.LoadCar);
            Release();
        }
    }
}
