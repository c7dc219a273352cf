/*
 * Runs the pause menu. On register it asks for an interstitial ad of the Timer type and tracks
 * whether an ad is open, ignoring button results while one is. Each result it accepts is mapped to
 * a shared event: resume, reload the level, open a settings screen or go to the garage. The pause
 * screen is then destroyed.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Service;
using Assets.Scripts.View.Game;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Game
{

public class PauseScreenMediator : EventMediator
{
    [Inject]
    public PauseScreenView view { get; set; }

    [Inject]
    public IAdService adService { get; set; }

    /// <summary>
    /// Stops OnRegister from asking for the interstitial more than once on this instance.
    /// </summary>
    private bool _showAd;

    /// <summary>
    /// False from AdOpening until AdClosed, and true at the start.
    /// </summary>
    private bool _interactive = true;

    public override void OnRegister()
    {
        view.dispatcher.AddListener(PauseScreenView.ResultEvent, OnResult);
        dispatcher.AddListener(AdEvent.AdOpening, OnAdOpening);
        dispatcher.AddListener(AdEvent.AdClosed, OnAdClosed);
        if (_showAd)
        {
            return;
        }

        _showAd = true;
        adService.ShowInterstitial(AdShowType.Timer);
    }

    private void OnAdClosed()
    {
        _interactive = true;
    }

    private void OnAdOpening()
    {
        _interactive = false;
    }

    private void OnResult(IEvent payload)
    {
        // A click made while an ad is open is dropped, and the screen stays.
        if (!_interactive)
        {
            return;
        }

        switch ((short)payload.data)
        {
            case PauseScreenView.Resume:
                dispatcher.Dispatch(GameEvent.Resume);
                break;
            case PauseScreenView.Retry:
                dispatcher.Dispatch(GameEvent.LoadLevel);
                break;
            case PauseScreenView.Settings:
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.SettingsScreen);
                break;
            case PauseScreenView.ExtraSettings:
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.ExtraSettingsScreen);
                break;
            case PauseScreenView.MainMenu:
                // Sets time back to normal speed before leaving for the garage; the other branches
                // leave timeScale as it is.
                Time.timeScale = 1;
                dispatcher.Dispatch(GameEvent.LoadGarage);
                break;
        }

        // Runs for every result that is accepted, including codes that match no case.
        Object.Destroy(gameObject);
    }

    public override void OnRemove()
    {
        view.dispatcher.RemoveListener(PauseScreenView.ResultEvent, OnResult);
        dispatcher.RemoveListener(AdEvent.AdOpening, OnAdOpening);
        dispatcher.RemoveListener(AdEvent.AdClosed, OnAdClosed);
    }
}

}
