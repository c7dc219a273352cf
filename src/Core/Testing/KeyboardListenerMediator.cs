/*
 * Takes each KeyPressed event from the view and re-dispatches it on the context dispatcher, using
 * the typed characters as the event type. Its listener is added in OnRegister and removed in
 * OnRemove.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Core.Testing
{
    public class KeyboardListenerMediator : EventMediator
    {
        [Inject] public KeyboardListenerView view { get; set; }
        
        public override void OnRegister()
        {
            view.dispatcher.AddListener(KeyboardEvent.KeyPressed, OnKeyPressed);
        }

        private void OnKeyPressed(IEvent payload)
        {
            dispatcher.Dispatch(payload.data);
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(KeyboardEvent.KeyPressed, OnKeyPressed);
        }
    }
}
