using System.Collections;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.View.Entity;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Load
{
    /// <summary>
    /// Leaves the level for the garage: clears the level layers, loads the garage scene if it is
    /// not loaded, puts the current car under its CarHolder and shows the screen given in the
    /// event data (the garage screen by default).
    /// </summary>
    public class LoadGarageCommand : EventCommand
    {
        [Inject(ContextKeys.CONTEXT_VIEW)] public GameObject contextView { get; set; }
        [Inject] public ISceneModel sceneModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }

        public override void Execute()
        {
            sceneModel.AfterGarageLoadedScreen = evt.data == null ? GameElement.GarageScreen : (GameElement)evt.data;
            Time.timeScale = 1;
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            sceneModel.ClearLayers(new[] { SceneLayer.Level, SceneLayer.Environment });
            sceneModel.CarLoaded = false;
            sceneModel.EnvironmentLoaded = false;
            sceneModel.LastEnvironment = null;
            if (!sceneModel.GarageLoaded)
            {
                sceneModel.LoadScene("garage", SceneLayer.Garage);
            }
            Retain();
            contextView.GetComponent<ContextView>().StartCoroutine(WaitForGarage());
        }

        IEnumerator WaitForGarage()
        {
            // The garage mediator sets GarageLoaded when the scene's Garage has started.
            while (!sceneModel.GarageLoaded)
            {
                yield return null;
            }
            dispatcher.Dispatch(GameEvent.LoadCar, Object.FindObjectOfType<Garage>().CarHolder);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, sceneModel.AfterGarageLoadedScreen);
            Release();
        }
    }
}
