namespace Assets.Scripts.Model.Message
{
    /// <summary>
    /// Read state of an in-game message.
    /// </summary>
    public enum MessageState
    {
        Unread,
        Read
    }
}
