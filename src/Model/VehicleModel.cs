/*
 * Keeps the vehicle definitions loaded from XML in a list, which gives browsing order, and in a
 * map keyed by id, together with the current selection. LoadData builds each vehicle's upgrade map
 * and adds the vehicle; the first vehicle added becomes current. PreVehicle and NextVehicle step
 * through the list with wrap-around, SetById jumps to an id, and each real change dispatches
 * VehicleChanged. Enable, Disable and SetCamera act on the Vehicle GameObject and the main camera,
 * so Vehicle must be set before they are called. The upgrade value methods read
 * PropertyValues[0].List at an upgrade level.
 */
namespace Assets.Scripts.Model 
{
    using EVP;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using strange.extensions.context.api;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using Assets.Scripts.Enum;
    using UnityEngine;
    using Assets.Scripts.Model.Vo;
    using Assets.Scripts.Event;

    public class VehicleModel : IVehicleModel 
    {
        /// <summary>
        /// Holds the vehicles in the order they were added; NextVehicle, PreVehicle and
        /// UpgradeMaxValueByType depend on this order. AddVehicle keeps it in step with _map.
        /// </summary>
        List<VehicleVo> _list;
        Dictionary<int, VehicleVo> _map;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher
        {
            get;
            set;
        }

        public VehicleVo CurrentVehicle
        {
            get;
            private set;
        }

        /// <summary>
        /// A kinematic rigidbody stops physics from moving the car while its controller and audio
        /// are off. Vehicle must be set and carry all three components, or this throws.
        /// </summary>
        public void Disable()
        {
            var vehicleController = Vehicle.GetComponent<VehicleController>();
            vehicleController.enabled = false;
            Vehicle.GetComponent<Rigidbody>().isKinematic = true;
            var vehicleAudio = Vehicle.GetComponent<VehicleAudio>();
            vehicleAudio.enabled = false;
        }

        public void Enable()
        {
            var vehicleController = Vehicle.GetComponent<VehicleController>();
            vehicleController.enabled = true;
            Vehicle.GetComponent<Rigidbody>().isKinematic = false;
            var vehicleAudio = Vehicle.GetComponent<VehicleAudio>();
            vehicleAudio.enabled = true;
        }

        /// <summary>
        /// Does nothing if the id is already current. An unknown id makes CurrentVehicle null,
        /// because GetVehicleById returns null, and VehicleChanged is still dispatched.
        /// </summary>
        public void SetById(int id)
        {
            if (CurrentVehicle.Id == id) return;
            CurrentVehicle = GetVehicleById(id);
            dispatcher.Dispatch(GameEvent.VehicleChanged);
        }

        /// <summary>
        /// With three vehicles and the current one at index 0, the index becomes -1 and wraps to 2.
        /// With one vehicle the index lands on the current one, so no event is raised.
        /// </summary>
        public void PreVehicle()
        {
            var index = _list.IndexOf(CurrentVehicle);

            index--;
            if(index < 0)
            {
                index = _list.Count -1;
            }

            if(CurrentVehicle != _list[index])
            {
                CurrentVehicle = _list[index];
                dispatcher.Dispatch(GameEvent.VehicleChanged);
            }
        }

        /// <summary>
        /// With three vehicles and the current one at index 2, index 3 is past the end and wraps to
        /// 0.
        /// </summary>
        public void NextVehicle()
        {
            var index = _list.IndexOf(CurrentVehicle);

            index++;
            if(_list.Count - 1 < index)
            {
                index = 0;
            }

            if(CurrentVehicle != _list[index])
            {
                CurrentVehicle = _list[index];
                dispatcher.Dispatch(GameEvent.VehicleChanged);
            }
        }

        /// <summary>
        /// A duplicate id is logged and ignored, leaving both collections unchanged.
        /// </summary>
        public void AddVehicle(VehicleVo vehicle)
        {
            if(_map.ContainsKey(vehicle.Id)) 
            {
                Debug.LogWarning("Vehicle already added with id :" + vehicle.Id);
                return;
            }

            _map.Add(vehicle.Id, vehicle);
            _list.Add(vehicle);

            if(CurrentVehicle == null)
            {
                CurrentVehicle = vehicle;
            }
        }

        public float UpgradeMaxValueByType(UpgradeType type)
        {
            // Reads the last vehicle in list order at the index equal to the number of UpgradeType
            // names; with three names that is List[3].
            return _list.Last().UpdrageMap[type].PropertyValues[0].List[Enum.GetNames(typeof(UpgradeType)).Length];
        }

        public float CurrentVehicleUpgradeBaseValueByType(UpgradeType type)
        {
            // The level 0 value, which is the base value before any upgrade.
            return CurrentVehicle.UpdrageMap[type].PropertyValues[0].List[0];
        }

        public float CurrentVehicleUpgradeValueByType(UpgradeType type, VehicleStateVo status)
        {
            // Uses the upgrade level stored in status as the index; for example, level 2 reads
            // List[2].
            return CurrentVehicle.UpdrageMap[type].PropertyValues[0].List[status.Updrages[type]];
        }

        public GameObject Vehicle {
            get;
            set;
        }

        public CameraMode CameraMode
        {
            get;
            set;
        }

        /// <summary>
        /// Follow and Top both use smooth follow but differ in distance, height and view ratio.
        /// Driver attaches the camera to the vehicle's "FPView" child. Any other mode leaves the
        /// camera as it was. The CameraMode property is not changed here.
        /// </summary>
        public void SetCamera(CameraMode mode) 
        {
            var cameraController = Camera.main.gameObject.GetComponent<VehicleCameraController>();
            var vehicleController = Vehicle.GetComponent<VehicleController>();

            switch(mode) 
            {
                case CameraMode.Follow:
                    cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
                    cameraController.smoothFollow.distance = 9f;
                    cameraController.smoothFollow.height = 5f;
                    cameraController.smoothFollow.viewHeightRatio = 0.5f;
                    cameraController.target = Vehicle.transform;

                    break;

                case CameraMode.Top:
                    cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
                    cameraController.smoothFollow.distance = 8f;
                    cameraController.smoothFollow.height = 20f;
                    cameraController.smoothFollow.viewHeightRatio = 0f;
                    cameraController.target = Vehicle.transform;

                    break;

                case CameraMode.Driver:
                    cameraController.mode = VehicleCameraController.Mode.AttachTo;
                    // FindChild looks only at direct children and gives null when no "FPView"
                    // child exists.
                    cameraController.attachTo.attachTarget = vehicleController.transform.FindChild("FPView");

                    break;
            }
        }

        /// <summary>
        /// The setter does nothing, so Count always reflects the list.
        /// </summary>
        public int Count 
        { 
            get 
            {
                return _list.Count;
            } 
            private set 
            {

            }
        }

        /// <summary>
        /// Gives null for an unknown id.
        /// </summary>
        public VehicleVo GetVehicleById(int id)
        {
            return _map.ContainsKey(id) ? _map[id] : null;
        }

        /// <summary>
        /// Adds every vehicle of Resources/Data/name, with its upgrade map built from its list.
        /// </summary>
        public void LoadData(string name)
        {
            foreach (var vehicle in XmlData.Load<VehicleVo>(name, "Vehicle"))
            {
                foreach (var upgrade in vehicle.UpdrageList)
                {
                    // Assigning through the indexer lets a later upgrade of the same Type replace
                    // an earlier one instead of throwing.
                    vehicle.UpdrageMap[upgrade.Type] = upgrade;
                }
                AddVehicle(vehicle);
            }
        }

        public Color Color { get; set; }

        [PostConstruct]
        public void OnPostConstruct()
        {
            // The collections are null until PostConstruct runs, so every list-based member needs
            // it first.
            _list = new List<VehicleVo>();
            _map = new Dictionary<int, VehicleVo>();
            CameraMode = CameraMode.Follow;
        }
    }
}
