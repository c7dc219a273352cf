/*
 * Dispatches StopTime on the context-wide dispatcher the first time an object tagged Player enters
 * this trigger collider, and ignores every later entry.
 */
using JetBrains.Annotations;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    using Event;

    public class TimerStopperView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// Set on the first Player entry and never cleared here, so each instance dispatches
        /// StopTime at most once.
        /// </summary>
        private bool reached;

        #region Properties

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        #endregion

        [UsedImplicitly]
        private void OnTriggerEnter(Collider other)
        {
            if (!other.CompareTag("Player"))
            {
                return;
            }

            if (reached)
            {
                return;
            }

            reached = true;
            dispatcher.Dispatch(GameEvent.StopTime);
        }
    }
}
