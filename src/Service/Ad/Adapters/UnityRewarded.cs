namespace Assets.Scripts.Service.Ad.Adapters
{
    /// <summary>
    /// Rewarded video placement.
    /// </summary>
    public class UnityRewarded : AdAdapter
    {
        protected override bool Rewarded { get { return true; } }
    }
}
