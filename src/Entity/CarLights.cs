/*
 * Turns a car's brake and reverse lights on and off. CarLights toggles the lens flares and
 * optional light models for one color. CarLightsMediator sends Brake events to the red set and
 * Reverse events to the white set, taking the on/off flag from the event payload. Both sets start
 * switched off when the mediator registers.
 */
using Assets.Scripts.Event;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
  public class CarLights : EventView
  {
    internal const string Red = "Red";
    internal const string White = "White";

    public LensFlare[] WhiteLights;
    public LensFlare[] RedLights;

    public GameObject RedLightModel;
    public GameObject WhiteLightModel;

    /// <summary>
    /// Any color other than the Red or White constants is ignored. The model objects are optional
    /// and skipped when unassigned, but a null flare array throws in the foreach.
    /// </summary>
    public void Switch(string color, bool on)
    {
      if (color == Red)
      {
        foreach (var redLight in RedLights)
        {
          redLight.enabled = on;
        }

        if (RedLightModel != null)
        {
          RedLightModel.SetActive(on);
        }
      }
      else if (color == White)
      {
        foreach (var whiteLight in WhiteLights)
        {
          whiteLight.enabled = on;
        }

        if (WhiteLightModel != null)
        {
          WhiteLightModel.SetActive(on);
        }
      }
    }
  }

  public class CarLightsMediator : EventMediator
  {
    [Inject] public CarLights view { get; set; }

    public override void OnRegister()
    {
      dispatcher.AddListener(GameEvent.Brake, OnBrake);
      dispatcher.AddListener(GameEvent.Reverse, OnReverse);

      view.Switch(CarLights.Red, false);
      view.Switch(CarLights.White, false);
    }

    private void OnReverse(IEvent payload)
    {
      // The payload must carry a boxed bool; anything else fails the cast.
      view.Switch(CarLights.White, (bool)payload.data);
    }

    private void OnBrake(IEvent payload)
    {
      view.Switch(CarLights.Red, (bool)payload.data);
    }

    public override void OnRemove()
    {
      dispatcher.RemoveListener(GameEvent.Brake, OnBrake);
      dispatcher.RemoveListener(GameEvent.Reverse, OnReverse);
    }
  }
}
