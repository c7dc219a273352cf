/*
 * Declares the player's saved progress and the operations that change it: coin spending and
 * earning, owned vehicles looked up by an int id, level results, and fuel per vehicle.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.Vo;

namespace Assets.Scripts.Model
{
    /// <summary>
    /// Player progress: coins, owned vehicles, level results and settings.
    /// </summary>
    public interface IPlayerModel
    {
        List<LevelResultVo> Results { get; set; }
        Dictionary<int, VehicleStateVo> VehicleMap { get; set; }
        int LastLevelIndex { get; set; }
        int SelectedCarId { get; set; }
        SettingsVo Settings { get; set; }
        int FailCount { get; set; }
        int Coin { get; set; }
        bool PurchaseAvailable(int totalVehicleCount);
        bool HasCash(int amount);
        bool CashOut(int amount);
        /// <summary>
        /// Returns nothing, unlike CashOut, so the caller gets no success flag back.
        /// </summary>
        void CashOutWithDebt(int amount);
        bool CashIn(int amount);
        void AddVehicle(VehicleStateVo status);
        VehicleStateVo GetVehicleById(int id);
        void ClearVehicles();
        void Reset();
        void AddResult(LevelResultVo newResult);
        void BurnFuel(int id);
        void ClearFuel(int id);
    }
}
