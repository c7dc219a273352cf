namespace Assets.Scripts.View.Menu.Garage.Upgrade
{
    /// <summary>
    /// Events of the view, dispatched on its own dispatcher.
    /// </summary>
    public enum UpgradeButtonEvent
    {
        Upgrade
    }
}
