/*
 * Drives the main settings screen for volume, language and control type. On registration it finds
 * the saved language among those LanguageManager supports and fills the view; each later event
 * edits the player settings directly, and volume is also applied to AudioListener at once.
 * Language changes go straight to LanguageManager, whose OnChangeLanguage event is what Translate
 * components listen to. Close saves the game and returns to the previous screen, and removal sends
 * a tracking event if the control type changed.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service;
using SmartLocalization;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Base
{
    public class SettingsScreenMediator : EventMediator
    {
        private List<SmartCultureInfo> availableLanguages;
        private int currentLanguageIndex;
        private int typeCount;
        private ControlType initType;

        [Inject]
        public SettingsScreenView view { get; set; }

        [Inject]
        public IPlayerModel playerModel { get; set; }

        [Inject]
        public ITrackingService trackingService { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(SettingsScreenView.CloseEvent, OnClose);
            view.dispatcher.AddListener(SettingsScreenView.ControllerEvent, OnController);
            view.dispatcher.AddListener(SettingsScreenView.LanguageEvent, OnLanguage);
            view.dispatcher.AddListener(SettingsScreenView.VolumeEvent, OnVolume);
            // The enum name count is the wrap point for stepping through control types.
            typeCount = System.Enum.GetNames(typeof(ControlType)).Length;
            availableLanguages = LanguageManager.Instance.GetSupportedLanguages();
            currentLanguageIndex = 0;

            // Linear search for the saved language code; e.g. with en, ar, de and a saved code of
            // ar the loop stops at index 1, while an unknown code runs on to 3.
            foreach (SmartCultureInfo c in availableLanguages)
            {
                Debug.Log(c.nativeName);
                if (c.languageCode == playerModel.Settings.Language)
                {
                    break;
                }

                currentLanguageIndex++;
            }

            // An index equal to the count means no match, so the first supported language is shown
            // instead.
            if (currentLanguageIndex >= availableLanguages.Count)
            {
                currentLanguageIndex = 0;
            }

            view.Volume = playerModel.Settings.Volume;
            initType = view.ControllerType = playerModel.Settings.ControllerType;
            view.Language = availableLanguages[currentLanguageIndex].nativeName;
        }

        private void OnVolume(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            // Volume takes effect globally at once; it reaches storage through the SaveGame
            // dispatched on Close.
            AudioListener.volume = view.Volume;
            playerModel.Settings.Volume = view.Volume;
        }

        private void OnLanguage(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            // Wraps the index both ways: Previous from 0 goes to the last language and Next from
            // the last goes to 0; any other code reapplies the current language.
            if ((short)payload.data == SettingsScreenView.Previous)
            {
                currentLanguageIndex--;
                if (currentLanguageIndex < 0)
                {
                    currentLanguageIndex = availableLanguages.Count - 1;
                }
            }
            else if ((short)payload.data == SettingsScreenView.Next)
            {
                currentLanguageIndex++;
                if (currentLanguageIndex > availableLanguages.Count - 1)
                {
                    currentLanguageIndex = 0;
                }
            }

            view.Language = availableLanguages[currentLanguageIndex].nativeName;
            // Stores the language code in settings, then switches LanguageManager, which raises
            // OnChangeLanguage for subscribed Translate components.
            playerModel.Settings.Language = availableLanguages[currentLanguageIndex].languageCode;
            LanguageManager.Instance.ChangeLanguage(availableLanguages[currentLanguageIndex]);
        }

        private void OnClose()
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            // Saving before the screen change means settings edited here are stored before
            // leaving.
            dispatcher.Dispatch(GameEvent.SaveGame);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.Back);
            Destroy(gameObject);
        }

        private void OnController(strange.extensions.dispatcher.eventdispatcher.api.IEvent payload)
        {
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Click);
            switch ((short)payload.data)
            {
                case SettingsScreenView.Previous:
                    var type = playerModel.Settings.ControllerType;
                    // Same wrap as for languages: stepping below 0 goes to the last enum value and
                    // stepping past it goes back to ControlType.A, and the model is updated
                    // immediately.
                    type--;
                    if (type < 0)
                    {
                        type = (ControlType)typeCount - 1;
                    }

                    view.ControllerType = playerModel.Settings.ControllerType = type;
                    break;

                case SettingsScreenView.Next:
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
            if (initType != playerModel.Settings.ControllerType)
            {
                trackingService.Event(TrackingCategory.Settings, "ControlType", playerModel.Settings.ControllerType.ToString(), 0);
            }

            // The language list is dropped along with the view listeners.
            availableLanguages = null;
            view.dispatcher.RemoveListener(SettingsScreenView.CloseEvent, OnClose);
            view.dispatcher.RemoveListener(SettingsScreenView.ControllerEvent, OnController);
            view.dispatcher.RemoveListener(SettingsScreenView.LanguageEvent, OnLanguage);
            view.dispatcher.RemoveListener(SettingsScreenView.VolumeEvent, OnVolume);
        }
    }
}
