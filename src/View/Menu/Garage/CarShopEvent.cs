namespace Assets.Scripts.View.Menu.Garage
{
    /// <summary>
    /// Events of the view, dispatched on its own dispatcher.
    /// </summary>
    public enum CarShopEvent
    {
        Buy, EarnCoin, Fuel, Gift, Next, Photo, Previous
    }
}
