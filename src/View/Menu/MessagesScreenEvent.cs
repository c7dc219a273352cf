namespace Assets.Scripts.View.Menu
{
    /// <summary>
    /// Events of the view, dispatched on its own dispatcher.
    /// </summary>
    public enum MessagesScreenEvent
    {
        Close
    }
}
