/*
 * Keeps a car's lights in step with global game events. Both groups start off. The boolean carried
 * by each Brake event sets the red group, and the boolean carried by each Reverse event sets the
 * white group. As a result, FinishPointMediator's Brake events light the red group while it stops
 * the car.
 */
namespace Assets.Scripts.View.Entity
{
    using Assets.Scripts.Event;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.mediation.impl;

    public class CarLightsMediator : EventMediator
    {
        [Inject]
        public CarLights view { get; set; }

        public override void OnRegister()
        {
            dispatcher.AddListener(GameEvent.Brake, OnBrake);
            dispatcher.AddListener(GameEvent.Reverse, OnGear);

            view.Switch(CarLights.Red, false);
            view.Switch(CarLights.White, false);
        }

        private void OnGear(IEvent payload)
        {
            view.Switch(CarLights.White, (bool) payload.data);
        }

        private void OnBrake(IEvent payload)
        {
            view.Switch(CarLights.Red, (bool)payload.data);
        }

        public override void OnRemove()
        {
            dispatcher.RemoveListener(GameEvent.Brake, OnBrake);
            dispatcher.RemoveListener(GameEvent.Reverse, OnGear);
        }
    }
}
