/*
 * Turns a player fall into a failure over two seconds. A second after the first valid trigger, it
 * hides part of the vehicle, stops the follow camera and plays an explosion at the vehicle. A
 * second after that, it deactivates the vehicle and dispatches Failed with FailType.Fall. The
 * explosion object is created once at registration and reused.
 */
namespace Assets.Scripts.View.Entity
{
    using Assets.Scripts.Enum;
    using Assets.Scripts.Event;
    using Assets.Scripts.Model;
    using EVP;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class FailPlaneMediator : EventMediator
    {
        private GameObject _explosion;
        private GameObject _explosionTemplate;
        private bool _falling;

        [Inject]
        public FailPlane view { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        public override void OnRegister()
        {

            view.dispatcher.AddListener(FailPlane.ResultEvent, OnResult);

            _explosionTemplate = Resources.Load<GameObject>("Explosion");

            if (_explosionTemplate == null)
            {
                Debug.LogError("Explosion not found in resources.");
                return;
            }

            _explosion = Instantiate(_explosionTemplate);
        }

        /// <summary>
        /// Falls after the level has ended or failed are ignored, and so are further trigger
        /// entries while a fall is under way.
        /// </summary>
        private void OnResult()
        {
            if (gameModel.State != GameState.Playing || _falling)
            {
                return;
            }

            _falling = true;
            // Wait and Finish are scheduled by name, so renaming either one breaks the chain.
            Invoke("Wait", 1);
        }

        public void Wait()
        {
            // Child index 1 of the vehicle is switched off, so the vehicle's child order must keep
            // that object in this slot.
            vehicleModel.Vehicle.transform.GetChild(1).gameObject.SetActive(false);
            Camera.main.gameObject.GetComponent<VehicleCameraController>().enabled = false;

            // Parenting the explosion to the vehicle makes it follow the vehicle from this point
            // on.
            _explosion.transform.SetParent(vehicleModel.Vehicle.transform);
            _explosion.transform.position = vehicleModel.Vehicle.transform.position;

            var particle = _explosion.GetComponent<ParticleSystem>();
            particle.Play();

            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.Explosion);
            Invoke("Finish", 1);
        }

        public void Finish()
        {
            vehicleModel.Vehicle.SetActive(false);
            // Clearing the flag allows a later fall to be handled, though OnResult also requires
            // the game state to still be Playing.
            _falling = false;
            dispatcher.Dispatch(GameEvent.Failed, FailType.Fall);
        }

        public override void OnRemove()
        {
            _explosion = null;
            _explosionTemplate = null;

            view.dispatcher.RemoveListener(FailPlane.ResultEvent, OnResult);
        }
    }
}
