namespace Assets.Scripts.Enum
{
    /// <summary>
    /// Names the confirm panel for tracking.
    /// </summary>
    public enum PanelName
    {
        QuitAppInfo,
        PurchaseCar,
        PurchaseUpgrade
    }
}
