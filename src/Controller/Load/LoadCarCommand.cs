using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Load
{
    /// <summary>
    /// Replaces the spawned car with the current vehicle. With a Transform in the event data the
    /// car is shown under it (the garage's CarHolder); without one it is placed at the level's
    /// start point and the level is asked to start.
    /// </summary>
    public class LoadCarCommand : EventCommand
    {
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public ISceneModel sceneModel { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }

        public override void Execute()
        {
            if (vehicleModel.Vehicle != null)
            {
                Object.Destroy(vehicleModel.Vehicle);
            }
            var holder = evt.data as Transform;
            var car = Object.Instantiate(Resources.Load<GameObject>("Car"));
            car.name = vehicleModel.CurrentVehicle.Name;
            vehicleModel.Vehicle = car;
            vehicleModel.Disable();
            if (holder != null)
            {
                car.transform.SetParent(holder, false);
                dispatcher.Dispatch(GameEvent.CarLoaded);
                return;
            }
            var start = levelModel.LevelView.StartPoint;
            car.transform.SetParent(levelModel.LevelView.transform.parent, false);
            car.transform.position = start.position;
            car.transform.eulerAngles = start.eulerAngles;
            sceneModel.CarLoaded = true;
            dispatcher.Dispatch(GameEvent.CarLoaded);
            dispatcher.Dispatch(GameEvent.StartLevel);
        }
    }
}
