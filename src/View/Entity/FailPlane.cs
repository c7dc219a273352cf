/*
 * Trigger volume that reports each entry by a collider tagged Player through ResultEvent with no
 * payload; FailPlaneMediator decides whether it counts as a fall.
 */
namespace Assets.Scripts.View.Entity
{
    using JetBrains.Annotations;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class FailPlane : EventView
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
