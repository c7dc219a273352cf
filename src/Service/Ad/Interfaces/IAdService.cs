namespace Assets.Scripts.Service.Ad.Interfaces
{
    /// <summary>
    /// The ad service contract under its older name; the members are those of Service.IAdService.
    /// </summary>
    public interface IAdService : Assets.Scripts.Service.IAdService
    {
    }
}
