namespace Assets.Scripts.Service.NetConnection
{
    /// <summary>
    /// Internet reachability; StatusChanged is dispatched when a check finds a new status.
    /// </summary>
    public interface INetConnectionService
    {
        void Init(bool auto = false);
        bool Auto { get; set; }
        void Check();
        bool Available { get; }
        NetConnectionStatus Status { get; }
    }
}
