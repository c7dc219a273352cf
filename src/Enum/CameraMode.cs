namespace Assets.Scripts.Enum
{
    /// <summary>
    /// Level camera modes, stepped in order by ChangeCameraCommand.
    /// </summary>
    public enum CameraMode
    {
        Follow,
        Top,
        Driver
    }
}
