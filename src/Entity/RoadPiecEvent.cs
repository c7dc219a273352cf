namespace Assets.Scripts.Entity
{
    /// <summary>
    /// Events of the view, dispatched on its own dispatcher.
    /// </summary>
    public enum RoadPiecEvent
    {
        PlayerContact
    }
}
