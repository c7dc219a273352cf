/*
 * Gives adapters the dispatcher and tracking they report through, the clock behind IsTimeUp, the
 * reward amounts Show copies between, and the calls that end a show.
 */
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.Service.Ad.Interfaces
{
    /// <summary>
    /// What AdService offers its adapters.
    /// </summary>
    public interface IAdServiceInternal
    {
        IEventDispatcher Dispatcher { get; }
        ITrackingService TrackingService { get; }
        bool DebugMode { get; }
        int CurrentRewardAmount { get; set; }
        int RewardAmount { get; set; }
        int GetTime();
        void CheckClosedThreadSafely();
        void Close();
    }
}
