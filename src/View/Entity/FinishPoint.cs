/*
 * Trigger volume that reports each entry by a collider tagged Player through ResultEvent with no
 * payload; FinishPointMediator runs the finish sequence.
 */
namespace Assets.Scripts.View.Entity
{
    using JetBrains.Annotations;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class FinishPoint : EventView
    {
        internal const string ResultEvent = "RESULT_EVENT";

        [UsedImplicitly]
        private void OnTriggerEnter(Collider other)
        {
            if (other.tag != "Player")
            {
                return;
            }

            dispatcher.Dispatch(ResultEvent);
        }
    }
}
