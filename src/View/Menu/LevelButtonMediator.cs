/*
 * Drives one level button on the level screen. When the view reports a new index it decides
 * whether the button is hidden, highlighted as the player's last level, unlocked with its stars,
 * or locked. Clicking stores the index as the current level and moves the highlight to this
 * button. The static selected field is shared by every button mediator so one button holds the
 * highlight; OnRemove clears it when it points at this view.
 */
#region

using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

#endregion

namespace Assets.Scripts.View.Menu
{
    public class LevelButtonMediator : EventMediator
    {
        #region Private variables

        /// <summary>
        /// Shared by all instances; null until a button is selected, and reset when the selected
        /// button's mediator is removed.
        /// </summary>
        private static LevelButtonView selected;

        #endregion

        #region Public properties

        [Inject]
        public LevelButtonView view { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public ILevelModel levelModel { get; set; }

        #endregion

        #region Public methods

        public override void OnRegister()
        {
            view.dispatcher.AddListener(LevelButtonView.ResultEvent, OnResult);
            view.dispatcher.AddListener(LevelButtonView.ReadyEvent, OnReady);
            view.dispatcher.AddListener(LevelButtonView.SoundEvent, OnSound);
        }

        private void OnSound(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, payload.data);
        }

        /// <summary>
        /// Runs on each Index change. Indexes are 1-based: with 23 levels, a button given index 24
        /// on the third page is hidden.
        /// </summary>
        void OnReady(IEvent payload)
        {
            if (view.Index > levelModel.LevelList.Count)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);

            // The player's last level is unlocked, highlighted and becomes the shared selection;
            // Selected is set after IsLocked because IsLocked resets the colour.
            if (playerModel.LastLevelIndex == view.Index)
            {
                view.IsLocked = false;
                view.Selected = true;
                selected = view;
            }
            else if (playerModel.Results.Count >= view.Index)
            {
                // A button that was highlighted on another page is cleared, or it stays unclickable.
                view.Selected = false;
                // A level with a stored result is unlocked; results are indexed from 0, so index 3
                // reads Results[2].
                view.IsLocked = false;
                view.StarCount = playerModel.Results[view.Index - 1].StarCount;
            }
            else
            {
                // Levels beyond the player's stored results are locked.
                view.Selected = false;
                view.IsLocked = true;
            }
        }

        private void OnResult(IEvent payload)
        {
            // The payload is the view's index, boxed as an int.
            levelModel.CurrentLevelIndex = (int) payload.data;
            view.Selected = true;
            // A button left as the selection from another page is not cleared by its own click.
            if (selected != null && selected != view)
            {
                selected.Selected = false;
            }
            selected = view;
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(LevelButtonView.ResultEvent, OnResult);
            view.dispatcher.RemoveListener(LevelButtonView.ReadyEvent, OnReady);
            view.dispatcher.RemoveListener(LevelButtonView.SoundEvent, OnSound);

            // Clears the shared selection only when it is this view, so the field does not keep a
            // removed button.
            if (selected == view)
            {
                selected = null;
            }
        }

        #endregion
    }
}
