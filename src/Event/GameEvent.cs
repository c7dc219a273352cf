/*
 * Gives each game-wide event an enum value whose integer follows its place in the list, from
 * Inited at 0 to LogMessage at 31.
 */
namespace Assets.Scripts.Event
{
    /// <summary>
    /// Game-wide events; MainContext puts every value on the cross-context bridge.
    /// </summary>
    public enum GameEvent
    {
        /// <summary>
        /// Putting a new value in the middle shifts the integers of every value after it.
        /// </summary>
        Inited,
        LoadCar,
        CarLoaded,
        LoadLevel,
        LoadGarage,
        StartLevel,
        LevelChange,
        LevelUnlocked,
        SaveGame,
        Quit,
        PlayAudio,
        StopAudio,
        CoinChanged,
        VehicleChanged,
        VehicleStateChanged,
        BuyFuel,
        Forward,
        Brake,
        Reverse,
        StartTime,
        StopTime,
        TimeChanged,
        Pause,
        Resume,
        Retry,
        Success,
        Failed,
        CheckPoint,
        ChangeCamera,
        ChangeColor,
        CheckCamera,
        LogMessage
    }
}
