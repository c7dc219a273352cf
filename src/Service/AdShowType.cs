namespace Assets.Scripts.Service
{
    /// <summary>
    /// When an ad is shown: at once, once its duration has passed, or every Count requests.
    /// </summary>
    public enum AdShowType
    {
        Now,
        Timer,
        Counter
    }
}
