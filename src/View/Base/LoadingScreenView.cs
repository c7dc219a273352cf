/*
 * Event view for the loading screen; its per-frame Update does nothing.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Base
{
    public class LoadingScreenView : EventView
    {
        [UsedImplicitly]
        private void Update()
        {
        }
    }
}
