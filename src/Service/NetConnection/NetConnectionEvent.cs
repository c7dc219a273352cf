/*
 * Also raised when Available is read, since its getter calls Check first.
 */
namespace Assets.Scripts.Service.NetConnection
{
    public enum NetConnectionEvent
    {
        StatusChanged
    }
}
