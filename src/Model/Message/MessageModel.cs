/*
 * Keeps an in-memory list of messages, created when injection completes, and counts the unread
 * ones on each read by checking each entry's Status.
 */
using System.Collections.Generic;
using System.Linq;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.Model.Message
{
    public class MessageModel : IMessageModel
    {
        #region Properties

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        #endregion

        #region Methods

        [PostConstruct]
        public void OnPostConstruct()
        {
            // The list exists only after PostConstruct, so AddMessage and UnreadMessageCount rely
            // on the injector having built the model.
            List = new List<MessageVo>();
        }

        #endregion

        public int UnreadMessageCount
        {
            // Recounted on every access; with three messages, two of them Unread, the result is 2.
            get { return List.Count(message => message.Status == MessageState.Unread); }
        }

        public void AddMessage(MessageVo message)
        {
            List.Add(message);
        }

        public List<MessageVo> List { get; private set; }
    }

    public class MessageVo
    {
        public string Title;
        public string Content;
        public MessageState Status;
    }
}
