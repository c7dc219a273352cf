/*
 * Binds the in-game HUD to the player, game, level and vehicle models. On register it listens for
 * coin, time and vehicle-state changes, and it fills the view once at the start, including the
 * level index and control type. Button results from the view become shared game events. After that
 * the HUD's game object is destroyed, except on a camera change, which keeps it.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.View.Game;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Game
{

public class HudScreenMediator : EventMediator
{

    [Inject]
    public HudScreenView view { get; set; }

    [Inject]
    public IPlayerModel playerModel { get; set; }

    [Inject]
    public IGameModel gameModel { get; set; }

    [Inject]
    public ILevelModel levelModel { get; set; }

    [Inject]
    public IVehicleModel vehicleModel { get; set; }

    public override void OnRegister()
    {
        view.dispatcher.AddListener(HudScreenView.ResultEvent, OnResult);
        dispatcher.AddListener(GameEvent.CoinChanged, OnCoinChanged);
        dispatcher.AddListener(GameEvent.TimeChanged, OnTimeChanged);
        dispatcher.AddListener(GameEvent.VehicleStateChanged, OnVehicleStateChanged);

        // Initial fill, because these events fire only on later changes.
        OnCoinChanged();
        OnVehicleStateChanged();

        view.Level = levelModel.CurrentLevelIndex;

        // Picks which control layout child is shown; see HudScreenView.Type.
        view.Type = playerModel.Settings.ControllerType;
      

    }

    private void OnTimeChanged(IEvent payload)
    {
        view.Time = gameModel.CurrentTime;
    }

    private void OnCoinChanged()
    {
        view.Coin = playerModel.Coin;
        // For example, 3 collected out of 10 collectable gives "3/10".
        view.CollectedCoin = gameModel.LastResult.CollectedCoin + "/" + levelModel.CurrentLevel.CollectableCoinCount;
    }

    private void OnVehicleStateChanged()
    {
        // Finds the player's own record for the current vehicle by its id, to read its fuel
        // percent.
        var vehicle = playerModel.GetVehicleById(vehicleModel.CurrentVehicle.Id);
        view.Fuel = vehicle.FuelPercent;
    }

    private void OnResult(IEvent payload)
    {
        // The payload is unboxed as a short, which matches the short constants the view
        // dispatches.
        switch ((short)payload.data)
        {
            case HudScreenView.ChangeCamera:
                dispatcher.Dispatch(GameEvent.ChangeCamera);
                // Returns rather than breaking, so the HUD survives a camera switch.
                return;
            case HudScreenView.Pause:
                dispatcher.Dispatch(GameEvent.Pause);
                break;
            case HudScreenView.Retry:
                dispatcher.Dispatch(GameEvent.LoadLevel);
                break;
        }
        // Reached for Pause, Retry and any unmatched code, and it destroys the HUD.
        Object.Destroy(gameObject);
    }

    public override void OnRemove()
    {
        view.dispatcher.RemoveListener(HudScreenView.ResultEvent, OnResult);
        dispatcher.RemoveListener(GameEvent.CoinChanged, OnCoinChanged);
        dispatcher.RemoveListener(GameEvent.TimeChanged, OnTimeChanged);
        dispatcher.RemoveListener(GameEvent.VehicleStateChanged, OnVehicleStateChanged);
    }
}

}
