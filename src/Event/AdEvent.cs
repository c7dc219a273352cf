namespace Assets.Scripts.Event
{
    /// <summary>
    /// Ad events; MainContext puts every value on the cross-context bridge.
    /// </summary>
    public enum AdEvent
    {
        ShowRewardedAd,
        AdOpening,
        AdClosed
    }
}
