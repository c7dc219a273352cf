/*
 * Binds the loading screen view; registration and removal add or remove no listeners.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Base
{
    public class LoadingScreenMediator : EventMediator
    {
        [Inject] public LoadingScreenView view { get; set; }

        public override void OnRegister()
        {
        }

        public override void OnRemove()
        {
        }
    }
}
