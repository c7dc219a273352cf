/*
 * Connection service that reports the network as reachable once Init runs; Check does nothing and
 * Auto is only stored.
 */
using Assets.Scripts.Service.NetConnection;

namespace Assets.Scripts.Core.Testing
{
    public class TestNetConnectionService : INetConnectionService
    {
        /// <summary>
        /// The auto argument is ignored.
        /// </summary>
        public void Init(bool auto = false)
        {
            Status = NetConnectionStatus.Reachable;
        }

        public bool Auto { get; set; }
        public void Check() { }
        
        public bool Available
        {
            get { return Status == NetConnectionStatus.Reachable; }
        }
        
        public NetConnectionStatus Status { get; set; }
    }
}
