namespace Assets.Scripts.Enum
{
    /// <summary>
    /// Things bought with coins, as reported to tracking.
    /// </summary>
    public enum ProductType
    {
        Car,
        Upgrade,
        Paint,
        Checkpoint
    }
}
