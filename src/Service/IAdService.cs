/*
 * Pairs each ad kind with a zone id, a duration and a count, the figures that AdShowType's Timer
 * and Counter modes go by; a rewarded show reports its payout through CurrentRewardAmount.
 */
namespace Assets.Scripts.Service
{
    /// <summary>
    /// Interstitial and rewarded ads. The settings are assigned before Init.
    /// </summary>
    public interface IAdService
    {
        void Init();
        bool HasConnection { get; }
        void TestConnection();
        bool ShowRewardBasedVideo();
        bool ShowRewardBasedVideo(AdShowType type);
        bool ShowInterstitial(AdShowType type);
        int RewardedDuration { get; set; }
        int RewardedCount { get; set; }
        string RewardedZoneId { get; set; }
        int RewardAmount { get; set; }
        /// <summary>
        /// Read-only here; AdAdapter sets it on the internal side.
        /// </summary>
        int CurrentRewardAmount { get; }
        int InterstitialCount { get; set; }
        int InterstitialDuration { get; set; }
        string InterstitialZoneId { get; set; }
    }
}
