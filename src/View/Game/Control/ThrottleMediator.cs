/*
 * Relays the throttle pedal's pressed state to a vehicle controller on each physics step while the
 * game is in the Playing state. OnRegister subscribes to level start, to the view's Forward event
 * and to Reverse events. Level start caches the vehicle's controller once the car is loaded, and
 * FixedUpdate then writes 1 or 0 into its throttleInput from view.State unless reverse is on. The
 * view's Forward events are also re-sent on the shared dispatcher, so other listeners learn of
 * pedal presses.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.View.Game.Control;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Game.Control
{
public class ThrottleMediator : EventMediator
{

    [Inject]
    public ThrottleView view { get; set; }

    [Inject]
    public IVehicleModel vehicleModel { get; set; }

    [Inject]
    public ISceneModel sceneModel { get; set; }

    [Inject]
    public IGameModel gameModel { get; set; }

    /// <summary>
    /// Null until a level starts with the car loaded; FixedUpdate writes nothing while it is null.
    /// </summary>
    private EVP.VehicleController _controller;

    /// <summary>
    /// Set from Reverse payloads; while true, FixedUpdate leaves throttleInput untouched, so it
    /// keeps the last value written.
    /// </summary>
    private bool _reverse;

    public override void OnRegister()
    {
        dispatcher.AddListener(GameEvent.StartLevel, OnStartLevel);
        view.dispatcher.AddListener(GameEvent.Forward, OnForward);
        dispatcher.AddListener(GameEvent.Reverse, OnReverse);

        // Covers registering after the vehicle already exists, so the controller is still picked
        // up without a StartLevel event.
        if (vehicleModel.Vehicle != null)
        {
            OnStartLevel();
        }
    }

    private void OnReverse(IEvent payload)
    {
        // The payload must be a boxed bool, or the cast throws InvalidCastException.
        _reverse = (bool) payload.data;
    }

    private void OnForward(IEvent payload)
    {
        // Moves the pedal's bool from the view's dispatcher to the shared one.
        dispatcher.Dispatch(GameEvent.Forward, payload.data);
    }

    private void OnStartLevel()
    {
        if (sceneModel.CarLoaded)
        {
            _controller = vehicleModel.Vehicle.GetComponent<EVP.VehicleController>();
        }
    }

    [UsedImplicitly]
    private void FixedUpdate()
    {
        if (gameModel.State != GameState.Playing)
        {
            return;
        }

        if (_controller != null && !_reverse)
        {
            // The throttle is on or off: pressed gives full input 1, released gives 0.
            _controller.throttleInput = (view.State) ? 1 : 0;
        }
    }

    public override void OnRemove()
    {
        // Cleared first so that a late FixedUpdate cannot write to the old vehicle.
        _controller = null;
        dispatcher.RemoveListener(GameEvent.StartLevel, OnStartLevel);
        dispatcher.RemoveListener(GameEvent.Reverse, OnReverse);
        view.dispatcher.RemoveListener(GameEvent.Forward, OnForward);
    }
}

}
