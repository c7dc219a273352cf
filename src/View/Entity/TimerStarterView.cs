/*
 * A trigger that dispatches StartTime on the context dispatcher the first time a collider tagged
 * Player enters it, which LevelMediator uses to reset and run the level timer. The reached flag is
 * never cleared, so later entries do nothing.
 */
using Assets.Scripts.Event;
using JetBrains.Annotations;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Entity
{
    public class TimerStarterView : strange.extensions.mediation.impl.View
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        private bool reached = false;

        [UsedImplicitly]
        private void OnTriggerEnter(Collider other)
        {
            if (other.tag != "Player")
                return;
            if (reached)
                return;
            reached = true;
            dispatcher.Dispatch(GameEvent.StartTime);
        }
    }
}
