namespace Assets.Scripts.View.Menu.Garage
{
    /// <summary>
    /// Events of the view, dispatched on its own dispatcher.
    /// </summary>
    public enum PaintShopEvent
    {
        ChangeColor, Paint, PlaySound
    }
}
