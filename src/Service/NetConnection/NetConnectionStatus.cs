/*
 * Check folds both reachable kinds, carrier and local network, into Reachable.
 */
namespace Assets.Scripts.Service.NetConnection
{
    public enum NetConnectionStatus
    {
        NotReachable,
        Reachable
    }
}
