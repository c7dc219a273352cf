/*
 * Holds the level's start and finish transforms; LevelMediator publishes this view through the
 * level model.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Entity
{
    public class LevelView : EventView
    {
        public Transform StartPoint;
        public Transform FinishPoint;
    }
}
