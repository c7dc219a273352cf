namespace Assets.Scripts.Enum
{
    /// <summary>
    /// State of the level being played.
    /// </summary>
    public enum GameState
    {
        Playing,
        Pause,
        Completed
    }
}
