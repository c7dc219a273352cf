using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Service.NetConnection
{
    /// <summary>
    /// Reads Application.internetReachability. Init starts from NotReachable, so the first check
    /// after it reports the real status to the listeners added since.
    /// </summary>
    public class NetConnectionService : INetConnectionService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public bool Auto { get; set; }

        public NetConnectionStatus Status { get; private set; }

        public void Init(bool auto = false)
        {
            Auto = auto;
            Status = NetConnectionStatus.NotReachable;
            if (Auto) Check();
        }

        public void Check()
        {
            var status = Application.internetReachability == NetworkReachability.NotReachable
                ? NetConnectionStatus.NotReachable
                : NetConnectionStatus.Reachable;
            if (status == Status) return;
            Status = status;
            dispatcher.Dispatch(NetConnectionEvent.StatusChanged);
        }

        /// <summary>
        /// Checks first, so a change of reachability is seen at once.
        /// </summary>
        public bool Available
        {
            get
            {
                Check();
                return Status == NetConnectionStatus.Reachable;
            }
        }
    }
}
