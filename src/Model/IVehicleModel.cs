/*
 * Declares the vehicle catalogue read under a given name, the current vehicle chosen by id or by
 * stepping back and forth, the upgrade value lookups, and the spawned GameObject with its camera
 * mode and colour.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model.Vo;
using UnityEngine;

namespace Assets.Scripts.Model
{
    /// <summary>
    /// Vehicle catalogue, the current vehicle and the spawned vehicle object.
    /// </summary>
    public interface IVehicleModel
    {
        VehicleVo CurrentVehicle { get; }
        void LoadData(string name);
        void Disable();
        void Enable();
        void SetById(int id);
        void PreVehicle();
        void NextVehicle();
        void AddVehicle(VehicleVo vehicle);
        float UpgradeMaxValueByType(UpgradeType type);
        float CurrentVehicleUpgradeBaseValueByType(UpgradeType type);
        /// <summary>
        /// Also takes a VehicleStateVo, the type IPlayerModel keeps per vehicle.
        /// </summary>
        float CurrentVehicleUpgradeValueByType(UpgradeType type, VehicleStateVo status);
        GameObject Vehicle { get; set; }
        CameraMode CameraMode { get; set; }
        Color Color { get; set; }
        void SetCamera(CameraMode mode);
        int Count { get; }
        VehicleVo GetVehicleById(int id);
    }
}
