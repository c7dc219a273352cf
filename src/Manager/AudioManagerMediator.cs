/*
 * Relays game events to the AudioManager view. PlayAudio and StopAudio carry an int index into its
 * sourceList, and Inited copies the saved volume setting into the global audio volume.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Manager
{
    public class AudioManagerMediator : EventMediator
    {
        #region Properties

        [Inject] public AudioManager view { get; set; }

        [Inject] public IPlayerModel playerModel { get; set; }

        #endregion

        #region Construct

        #endregion

        #region Methods

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.PlayAudio, OnPlayAudio);
            dispatcher.AddListener(GameEvent.StopAudio, OnStopAudio);
            // The Inited handler removes itself after its first call, so the volume is taken from
            // the settings only once.
            dispatcher.AddListener(GameEvent.Inited, OnInited);
        }

        private void OnInited(IEvent payload)
        {
            // AudioListener.volume scales all audio globally; Unity uses a range of 0 to 1.
            AudioListener.volume = playerModel.Settings.Volume;
            dispatcher.RemoveListener(GameEvent.Inited, OnInited);
        }

        private void OnPlayAudio(IEvent payload)
        {
            // The payload data must be a boxed int, or the cast throws. An index at or past the
            // array length is ignored: with 3 sources, index 2 plays the last one and index 3 does
            // nothing.
            var index = (int) payload.data;
            if (index < view.sourceList.Length)
            {
                view.sourceList[index].Play();
            }
        }

        private void OnStopAudio(IEvent payload)
        {
            // The same index rule as OnPlayAudio applies, but the source at that index is stopped
            // instead of played.
            var index = (int) payload.data;
            if (index < view.sourceList.Length)
            {
                view.sourceList[index].Stop();
            }
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(GameEvent.PlayAudio, OnPlayAudio);
            dispatcher.RemoveListener(GameEvent.StopAudio, OnStopAudio);
        }

        #endregion
    }
}
