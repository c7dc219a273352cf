/*
 * Drives one level marker on the level map. On register it wires click, audio and unlock
 * listeners, has the view parse its index, then sets lock, selection and stars from the player and
 * level models. A static field holds the selected marker shared by all mediators, so selecting one
 * deselects the previous one. A click on an unselected marker selects it and dispatches
 * LevelChange; a click on the selected marker starts the level, or opens control selection when no
 * control type is set. While an unlock is pending, the newest marker stays locked until
 * LevelUnlocked reveals it.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using JetBrains.Annotations;

using Assets.Scripts.Event;
using Assets.Scripts.Enum;

namespace Assets.Scripts.View.Menu.Level
{
    public class LevelButtonMediator : EventMediator
    {
        [Inject]
        public LevelButtonView view { get; set; }

        [Inject]
        public Model.IGameModel gameModel { get; set; }

        [Inject]
        public Model.IPlayerModel playerModel { get; set; }

        [Inject]
        public Model.ILevelModel levelModel { get; set; }

        [Inject]
        public Model.IScreenModel screenModel { get; set; }

        /// <summary>
        /// Shared by every LevelButtonMediator; points at the highlighted marker so another
        /// mediator can clear its Selected state. OnRemove clears it when its own view goes away.
        /// </summary>
        private static LevelButtonView selected = null;

        public override void OnRegister()
        {
            view.dispatcher.AddListener(LevelButtonEvent.Click, OnClick);
            view.dispatcher.AddListener(LevelButtonEvent.PlayAudio, OnPlayAudio);
            dispatcher.AddListener(GameEvent.LevelUnlocked, OnLevelUnlocked);
            // view.Init must run before Init: it parses Index from the object name and hides all
            // stars, which the Index checks and StarCount below rely on.
            view.Init();
            Init();
        }

        private void OnLevelUnlocked(IEvent payload)
        {
            // Only the marker of the player's newest level reacts; Init left it locked while
            // levelModel.UnlockLevel was set.
            if (playerModel.LastLevelIndex == view.Index)
            {
                Vector3 position = transform.position;
                // Places the sparkle effect one world unit above the marker.
                position.y++;
                view.Sparkles.transform.position = position;
                view.Sparkles.Play();
                view.IsLast = true;
                view.IsLocked = false;
                view.Selected = true;
                if (selected != null && selected != view)
                {
                    selected.Selected = false;
                }
                selected = view;

                // Clearing the flag ends the unlock phase, so OnClick stops ignoring clicks.
                levelModel.UnlockLevel = false;
            }
        }

        private void OnPlayAudio(IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, payload.data);
        }

        private void Init()
        {
            // Index is 1-based, so with 10 levels markers 1 to 10 show and marker 11 is
            // deactivated.
            if (view.Index > levelModel.LevelList.Count)
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            if (playerModel.LastLevelIndex == view.Index)
            {
                // A pending unlock keeps the newest marker locked so OnLevelUnlocked can reveal
                // it.
                if (levelModel.UnlockLevel)
                {
                    view.IsLocked = true;
                    return;
                }
                else
                {
                    view.IsLocked = false;
                    if (levelModel.CurrentLevelIndex == view.Index)
                    {
                        view.IsLast = true;
                        view.Selected = true;
                        selected = view;
                    }
                    // Results has one entry per completed level in order, so marker n reads
                    // Results[n-1]; with Results.Count 3 only markers 1 to 3 get stars.
                    if (playerModel.Results.Count >= view.Index)
                    {
                        view.StarCount = playerModel.Results[view.Index - 1].StarCount;
                    }
                }
            }
            else
            {
                // Markers with a stored result are playable; all others are locked and unselected.
                if (playerModel.Results.Count >= view.Index)
                {
                    view.IsLocked = false;
                    if (levelModel.CurrentLevelIndex == view.Index)
                    {
                        view.IsLast = true;
                        view.Selected = true;
                        selected = view;
                    }
                    view.StarCount = playerModel.Results[view.Index - 1].StarCount;
                }
                else
                {
                    view.Selected = false;
                    view.IsLocked = true;
                }
            }
        }

        private void OnClick(IEvent payload)
        {
            if (levelModel.UnlockLevel)
            {
                return;
            }
            // payload.data is the index the view dispatched, so the model points at this level
            // before any screen change.
            levelModel.CurrentLevelIndex = (int)payload.data;
            // A second click on the already selected marker starts its level.
            if (view.Selected)
            {
                if (playerModel.Settings.ControlTypeSelected)
                {
                    dispatcher.Dispatch(GameEvent.LoadLevel);
                }
                else
                {
                    screenModel.FirstLevel = true;
                    dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SelectControlScreen);
                }
                return;
            }
            view.Selected = true;
            dispatcher.Dispatch(GameEvent.LevelChange);
            // Deselecting sets the old marker to PlayedSprite; LastLevel then restores
            // NormalSprite and hides its glow if it is the newest level.
            if (selected != null && selected != view)
            {
                selected.Selected = false;
                if (playerModel.LastLevelIndex == selected.Index)
                {
                    selected.LastLevel();
                }
            }
            selected = view;
        }

        public override void OnRemove()
        {
            view.dispatcher.RemoveListener(LevelButtonEvent.Click, OnClick);
            view.dispatcher.RemoveListener(LevelButtonEvent.PlayAudio, OnPlayAudio);
            dispatcher.RemoveListener(GameEvent.LevelUnlocked, OnLevelUnlocked);

            // Clears the shared reference only if it is this view, so another marker's selection
            // survives.
            if (selected == view)
            {
                selected = null;
            }
        }

    }
}
