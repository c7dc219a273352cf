/*
 * Reports no reward, so Show leaves CurrentRewardAmount untouched.
 */
namespace Assets.Scripts.Service.Ad.Adapters
{
    /// <summary>
    /// Interstitial placement.
    /// </summary>
    public class AdMobInterstitial : AdAdapter
    {
        protected override bool Rewarded { get { return false; } }
    }
}
