/*
 * Social service with no network. Login and Logout only set Connected and dispatch their own event
 * followed by StatusChanged.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.Social;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Core.Testing
{
    public class TestSocialService : ISocialService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }
        public bool Connected { get; private set; }
        
        public void Login()
        {
            // Connected is set before either dispatch, so StatusChanged handlers read the new
            // value.
            Connected = true;
            dispatcher.Dispatch(SocialEvent.LoggedIn);
            dispatcher.Dispatch(SocialEvent.StatusChanged);
        }

        public void Logout()
        {
            Connected = false;
            dispatcher.Dispatch(SocialEvent.Logout);
            dispatcher.Dispatch(SocialEvent.StatusChanged);
        }
    }
}
