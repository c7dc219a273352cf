/*
 * A drag-to-turn wheel. Pointer down records where the touch started and the current rotation.
 * Each drag turns the wheel by the angle the finger has swept around the wheel's screen center,
 * and after release the wheel eases back to zero. Value gives the rotation as a fraction of
 * MaxRotation with its sign flipped.
 */
using System;
using Assets.Scripts.Config;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.View.Game.Control
{
    public class SteerView : EventView, IPointerDownHandler, IDragHandler, IEndDragHandler, IPointerUpHandler
    {
        private bool _state;
        private float _value;

        private Vector2 downPoint;
        private Vector2 center;
        private Vector3 tempRotation;
        private Vector3 rotation; 

        public float Value { get { return -rotation.z/ MaxRotation; }}
        public float RestoreRate { get; set; }
        public float MaxRotation { get; set; }

        protected override void Start()
        {
            base.Start();
            center = RectTransformUtility.WorldToScreenPoint(null,transform.position);
            MaxRotation = GameConfig.SteerMaxAngle;
            RestoreRate = GameConfig.SteerRestoreSpeed;
            rotation = Vector3.zero;
        }

        [UsedImplicitly]
        private void Update()
        {
            if (_state)
                return;
            // A rotation of exactly zero needs no easing. Otherwise the rotation lerps toward zero
            // by the time-scaled rate each frame, so a time scale of 0 stops the return.
            if (Math.Abs(rotation.z) <= 0f)
                return;
            rotation = Vector3.Lerp(rotation, Vector3.zero, Time.timeScale * RestoreRate);
            transform.eulerAngles = rotation;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if(_state)
                return;
            downPoint = eventData.position;
            tempRotation = rotation;
            _state = true;
        }

        public void OnDrag(PointerEventData eventData)
        {
            var fromLine = downPoint - center;
            var toLine = eventData.position - center;
            // The angle is unsigned, from 0 to 180, so the sign of the cross product's z picks the
            // direction. A positive z means the finger moved counterclockwise, which adds to the z
            // rotation.
            var angle = Vector3.Angle(fromLine, toLine);
            var axis = Vector3.Cross(fromLine, toLine);

            var r = Vector3.zero;
            if (axis.z > 0)
            {
                r.z = tempRotation.z + angle;
                // A turn that would reach the limit is dropped, and the wheel keeps its last
                // rotation; with a limit of 90, a sweep that takes r.z to 95 leaves rotation where
                // it was.
                if (r.z < MaxRotation)
                {
                    rotation = r;
                }
            }
            else
            {
                r.z = tempRotation.z - angle;
                if (r.z > -MaxRotation)
                {
                    rotation = r;
                }
            }
            // Rebasing the start point once the sweep passes 120 degrees lets the wheel keep
            // turning beyond the 180-degree ceiling of a single measured angle.
            if (Math.Abs(angle) > 120f)
            {
                downPoint = eventData.position;
                tempRotation = rotation;
            }
            transform.eulerAngles = rotation;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            if (!_state)
                return;
            _state = false;
            tempRotation = Vector3.zero;
        }

        /// <summary>
        /// A tap with no drag gets no end-drag, so lifting also releases the wheel.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            OnEndDrag(eventData);
        }
    }
}
