namespace Assets.Scripts.Model
{
    /// <summary>
    /// Action run by the confirm or cancel button of the shared alert and confirm panels.
    /// </summary>
    public delegate void PanelCallback();
}
