/*
 * A touch brake pedal. State goes true on pointer down and false on pointer up or when the pointer
 * leaves, and each change is dispatched as Brake on the view's own dispatcher. Every frame, the
 * pedal transform eases toward the pressed angle or back to rest.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.View.Game.Control
{
    public class BrakeView : EventView, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public Transform Pedal;

        public bool State { get; protected set; }

        private Vector3 rotation;
        private readonly Vector3 _rotateVector = new Vector3(GameConfig.PedalAngle, 0f);

        [UsedImplicitly]
        private void Update()
        {
            // The easing step scales with the time scale, so a time scale of 0 freezes the pedal.
            Pedal.localEulerAngles = Vector3.Lerp(Pedal.localEulerAngles, State ? _rotateVector : Vector3.zero,
                Time.timeScale * GameConfig.PedalRotateSpeed);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            // This guard means only real changes are dispatched.
            if (State)
                return;
            State = true;
            dispatcher.Dispatch(GameEvent.Brake, State);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!State)
                return;
            State = false;
            dispatcher.Dispatch(GameEvent.Brake, State);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (State)
                OnPointerUp(eventData);
        }
    }
}
