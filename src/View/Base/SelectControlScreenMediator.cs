/*
 * Lets the player step through control types before a level starts. Each Previous or Next event
 * writes the new type into the player settings at once and rebuilds the view's preview. Confirm
 * marks the choice as made, saves and loads the level, while Back returns to the level screen
 * without dispatching a save. On removal a tracking event is sent only if the type differs from
 * the one shown at registration.
 */
using System;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Base
{
    public class SelectControlScreenMediator : EventMediator
    {
        private int typeCount;
        private ControlType initType;

        [Inject]
        public SelectControlScreenView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public ITrackingService trackingService { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(SelectControlScreenView.BackEvent, OnBack);
            view.dispatcher.AddListener(SelectControlScreenView.ConfirmEvent, OnConfirm);
            view.dispatcher.AddListener(SelectControlScreenView.ControllerEvent, OnController);
            // The name count sets the wrap point: with three names, Previous below 0 goes to 2 and
            // Next past 2 goes back to ControlType.A.
            typeCount = System.Enum.GetNames(typeof(ControlType)).Length;
            // Remembered so OnRemove can tell whether the player changed the type.
            initType = view.ControllerType = playerModel.Settings.ControllerType;
        }

        private void OnBack()
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LevelScreen);
            Destroy(gameObject);
        }

        private void OnConfirm()
        {
            // The flag is set before the save so the stored settings record that a control type
            // was chosen.
            playerModel.Settings.ControlTypeSelected = true;
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            dispatcher.Dispatch(GameEvent.SaveGame);
            dispatcher.Dispatch(GameEvent.LoadLevel);
            Destroy(gameObject);
        }

        private void OnController(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            // The click sound plays for every controller event, even one carrying an unknown code.
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            switch ((short)payload.data)
            {
                case SelectControlScreenView.Previous:
                    var type = playerModel.Settings.ControllerType;
                    type--;
                    if (type < 0)
                    {
                        type = (ControlType)typeCount - 1;
                    }

                    view.ControllerType = playerModel.Settings.ControllerType = type;
                    break;

                case SelectControlScreenView.Next:
                    type = playerModel.Settings.ControllerType;
                    type++;
                    if (type > (ControlType)typeCount - 1)
                    {
                        type = ControlType.A;
                    }

                    view.ControllerType = playerModel.Settings.ControllerType = type;
                    break;
            }
        }

        public override void OnRemove()
        {
            // Compares against the type at registration, so stepping away and back again reports
            // nothing.
            if (initType != playerModel.Settings.ControllerType)
            {
                trackingService.Event(TrackingCategory.Settings, "ControlType", playerModel.Settings.ControllerType.ToString(), 0);
            }

            view.dispatcher.RemoveListener(SelectControlScreenView.BackEvent, OnBack);
            view.dispatcher.RemoveListener(SelectControlScreenView.ConfirmEvent, OnConfirm);
            view.dispatcher.RemoveListener(SelectControlScreenView.ControllerEvent, OnController);
        }
    }
}
