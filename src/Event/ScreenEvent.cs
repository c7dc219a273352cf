namespace Assets.Scripts.Event
{
    /// <summary>
    /// Screen manager events; MainContext puts every value on the cross-context bridge.
    /// </summary>
    public enum ScreenEvent
    {
        ChangeScreen,
        OpenPanel,
        ShowLoader,
        HideLoader,
        RateUsClosed
    }
}
