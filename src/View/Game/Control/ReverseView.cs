/*
 * A touch reverse pedal that works like the brake pedal. Presses and releases, including sliding
 * off the control, flip State and dispatch Reverse with the new value on the view's dispatcher.
 * Each frame, the pedal transform eases toward its pressed angle or back to rest.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Event;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.View.Game.Control
{
    public class ReverseView : EventView, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public Transform Pedal;
        private readonly Vector3 _rotateVector = new Vector3(GameConfig.PedalAngle,0f);

        public bool State { get; protected set; }
        [UsedImplicitly]
        private void Update()
        {
            Pedal.localEulerAngles = Vector3.Lerp(Pedal.localEulerAngles, State ? _rotateVector : Vector3.zero,
                Time.timeScale * GameConfig.PedalRotateSpeed);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (State)
                return;
            State = true;
            dispatcher.Dispatch(GameEvent.Reverse, State);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!State)
                return;
            State = false;
            dispatcher.Dispatch(GameEvent.Reverse, State);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            // Leaving the control while it is pressed counts as a release, so the pedal cannot
            // stay held down.
            if (State)
                OnPointerUp(eventData);
        }
    }
}
