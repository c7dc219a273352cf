namespace Assets.Scripts.Service.Ad.Interfaces
{
    /// <summary>
    /// One ad network placement held by AdService.
    /// </summary>
    public interface IAdAdapter
    {
        string ZoneId { get; set; }
        int Count { get; set; }
        bool IsTimeUp { get; }
        void Init(IAdServiceInternal service, int duration);
        void Load();
        bool Show(bool restartTimer);
    }
}
