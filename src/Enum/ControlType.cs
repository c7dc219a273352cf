namespace Assets.Scripts.Enum
{
    /// <summary>
    /// On-screen control layouts; values run from 0 to count-1 with no gaps.
    /// </summary>
    public enum ControlType
    {
        A,
        B,
        C
    }
}
