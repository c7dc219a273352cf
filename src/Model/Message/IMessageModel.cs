using System.Collections.Generic;

namespace Assets.Scripts.Model.Message
{
    /// <summary>
    /// In-game messages and their unread count.
    /// </summary>
    public interface IMessageModel
    {
        int UnreadMessageCount { get; }
        void AddMessage(MessageVo message);
        List<MessageVo> List { get; }
    }
}
