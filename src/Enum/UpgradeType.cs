namespace Assets.Scripts.Enum
{
    /// <summary>
    /// Upgradable parts of a vehicle, as named in CarData.
    /// </summary>
    public enum UpgradeType
    {
        Engine,
        Brakes,
        Tires,
        FuelTank
    }
}
