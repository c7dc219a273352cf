/*
 * Forwards each GameEvent.LogMessage to the on-screen log view, converting its payload to a
 * string; the listener is added on registration and removed on removal.
 */
using Assets.Scripts.Event;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Base
{
    public class MobileLogMediator : EventMediator
    {
        [Inject] public MobileLogView view { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.LogMessage, OnMessage);
        }

        private void OnMessage(strange.extensions.dispatcher.eventdispatcher.api.IEvent ev)
        {
            view.Add(ev.data.ToString());
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(GameEvent.LogMessage, OnMessage);
        }
    }
}
