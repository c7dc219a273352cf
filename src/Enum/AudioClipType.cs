namespace Assets.Scripts.Enum
{
    /// <summary>
    /// Sound ids: the index of the AudioSource in AudioManager.sourceList.
    /// </summary>
    public enum AudioClipType
    {
        Click,
        InvalidClick,
        CashIn,
        CashOut,
        PickCoin,
        Explosion,
        FillFuelTank,
        Victory,
        Warning
    }
}
