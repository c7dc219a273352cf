namespace Assets.Scripts.Service.Tracking
{
    /// <summary>
    /// The tracking contract under its older name; the members are those of
    /// Service.ITrackingService.
    /// </summary>
    public interface ITrackingService : Assets.Scripts.Service.ITrackingService
    {
    }

    /// <summary>
    /// Tracking of this project's own events; no member is called.
    /// </summary>
    public interface IProjectTrackingService
    {
    }
}
