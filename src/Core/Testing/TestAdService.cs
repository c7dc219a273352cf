/*
 * Ad service that shows nothing. Both show methods return false and Init and TestConnection do
 * nothing. The properties only store what callers set, and CurrentRewardAmount stays 0.
 */
using Assets.Scripts.Service;

namespace Assets.Scripts.Core.Testing
{
    public class TestAdService : IAdService
    {
        public bool ShowRewardBasedVideo(AdShowType type)
        {
            return false;
        }

        public int RewardedDuration { get; set; }
        public int RewardedCount { get; set; }
        public string RewardedZoneId { get; set; }
        public int RewardAmount { get; set; }
        public int CurrentRewardAmount { get; private set; }
        public bool ShowInterstitial(AdShowType type)
        {
            return false;
        }

        public int InterstitialCount { get; set; }
        public int InterstitialDuration { get; set; }
        public string InterstitialZoneId { get; set; }
        
        public void Init() { }

        /// <summary>
        /// Always false, so callers take their no-connection path.
        /// </summary>
        public bool HasConnection { get { return false; } }

        public void TestConnection() { }

        /// <summary>
        /// Parameterless overload with the same constant false result.
        /// </summary>
        public bool ShowRewardBasedVideo()
        {
            return false;
        }
    }
}
