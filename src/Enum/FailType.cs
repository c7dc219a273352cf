namespace Assets.Scripts.Enum
{
    /// <summary>
    /// Why a run failed.
    /// </summary>
    public enum FailType
    {
        Fall,
        Stuck,
        Fuel,
        Exploded
    }
}
