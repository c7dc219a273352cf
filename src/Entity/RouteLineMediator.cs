/*
 * Moves the route line to the player's last level when the mediator registers. It uses an animated
 * reveal when the level model flags an unlock and an instant jump otherwise. When the view reports
 * that its animation has ended, the mediator dispatches LevelUnlocked on its own dispatcher.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using JetBrains.Annotations;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Entity
{
    public class RouteLineMediator : EventMediator
    {
        #region Properties

        [Inject] public RouteLineView view { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }

        #endregion

        #region Methods

        public override void OnRegister()
        {
            view.dispatcher.AddListener(RouteLineViewEvent.AnimationEnd, OnAnimationEnd);
            // Only the animated path raises AnimationEnd, so LevelUnlocked is dispatched only when
            // UnlockLevel is true.
            if (levelModel.UnlockLevel)
            {
                view.MoveTo(playerModel.LastLevelIndex);
            }
            else
            {
                view.JumpTo(playerModel.LastLevelIndex);
            }
        }

        private void OnAnimationEnd(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.LevelUnlocked);
        }

        public override void OnRemove()
        {
            // Stopping the reveal coroutines here means no AnimationEnd is raised after this
            // mediator has unregistered.
            view.Dispose();
            view.dispatcher.RemoveListener(RouteLineViewEvent.AnimationEnd, OnAnimationEnd);
        }

        #endregion
    }
}
