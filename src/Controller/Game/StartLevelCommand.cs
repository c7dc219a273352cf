/*
 * Begins play once both the environment and the car are loaded, returning early otherwise. It
 * enables the vehicle controller, disables its standard input component, and dispatches Retry,
 * which places the vehicle and camera and starts the run.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using EVP;

namespace Assets.Scripts.Controller.Game
{
    public class StartLevelCommand : EventCommand{

        [Inject]
        public ISceneModel sceneModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        public override void Execute()
        {
            // Both loaders can trigger this command, so whichever finishes second gets past this
            // check and starts the level.
            if (!sceneModel.EnvironmentLoaded || !sceneModel.CarLoaded)
            {
                return;
            }

            VehicleController vehicleController = vehicleModel.Vehicle.GetComponent<VehicleController>();
            vehicleController.enabled = true;
            VehicleStandardInput vehicleStandardInput = vehicleModel.Vehicle.GetComponent<VehicleStandardInput>();
            vehicleStandardInput.enabled = false;

            dispatcher.Dispatch(GameEvent.Retry);
        }
	}
}
