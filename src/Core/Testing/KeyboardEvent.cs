namespace Assets.Scripts.Core.Testing
{
    /// <summary>
    /// Events of the view, dispatched on its own dispatcher.
    /// </summary>
    public enum KeyboardEvent
    {
        KeyPressed
    }
}
