namespace Assets.Scripts.View.Menu.Level
{
    /// <summary>
    /// Events of the view, dispatched on its own dispatcher.
    /// </summary>
    public enum LevelScreenEvent
    {
        Garage
    }
}
