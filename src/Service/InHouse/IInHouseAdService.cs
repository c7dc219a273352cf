namespace Assets.Scripts.Service.InHouse
{
    /// <summary>
    /// The in-house ad contract under its older name; the members are those of
    /// Service.IInHouseAdService.
    /// </summary>
    public interface IInHouseAdService : Assets.Scripts.Service.IInHouseAdService
    {
    }

    public enum InHouseAdShowStyle
    {
        Panel
    }
}
