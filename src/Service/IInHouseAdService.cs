using Assets.Scripts.Service.InHouse;

namespace Assets.Scripts.Service
{
    /// <summary>
    /// The game's own ads, served by its ad server.
    /// </summary>
    public interface IInHouseAdService
    {
        void Init(string serverUrl);
        void Show();
        InHouseAdShowStyle Style { get; set; }
    }
}
