namespace Assets.Scripts.Enum
{
    /// <summary>
    /// Currencies, as reported to tracking.
    /// </summary>
    public enum CurrencyType
    {
        Coin
    }
}
