namespace Assets.Scripts.Enum
{
    /// <summary>
    /// What a rewarded ad pays.
    /// </summary>
    public enum RewardType
    {
        Coin
    }
}
