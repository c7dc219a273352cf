/*
 * Plays audio sources on request and applies the saved master volume once. A PlayAudio event
 * carries an int index into view.sourceList. The Inited event sets AudioListener.volume from the
 * player's settings, and then the handler unsubscribes itself.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.View.Manager;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Manager
{

public class AudioManagerMediator : EventMediator
{
    [Inject]
    public AudioManager view { get; set; }

    [Inject]
    public IPlayerModel playerModel { get; set; }
    
    public override void OnRegister()
    {
        dispatcher.AddListener(GameEvent.PlayAudio, OnPlayAudio);
        dispatcher.AddListener(GameEvent.Inited, OnInited);
    }

    private void OnInited(IEvent payload)
    {
        AudioListener.volume = playerModel.Settings.Volume;
        // Removes itself, so later Inited events do not reset the volume.
        dispatcher.RemoveListener(GameEvent.Inited, OnInited);
    }
    
    private void OnPlayAudio(IEvent payload)
    {
        var audioIndex = (int)payload.data;
        // Only the upper bound is checked; index 5 with three sources plays nothing.
        if (audioIndex < view.sourceList.Length)
        {
            view.sourceList[audioIndex].Play();
        }
    }

    public override void OnRemove()
    {
        // The Inited listener has already removed itself if that event fired.
        dispatcher.RemoveListener(GameEvent.PlayAudio, OnPlayAudio);
    }
}
}
