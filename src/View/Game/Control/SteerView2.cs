/*
 * A touch steering wheel. While held, it tracks how far the finger has swept around the wheel's
 * center and clamps the total to plus or minus the configured maximum. Once released, it turns
 * back toward zero by a fixed step each frame. Value is that angle divided by the maximum, so it
 * stays between -1 and 1.
 */
using Assets.Scripts.Config;
using UnityEngine;
using UnityEngine.EventSystems;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Game.Control
{
    public class SteerView2 : EventView, IPointerDownHandler, IDragHandler, IEndDragHandler, IPointerUpHandler
    {
        private const float CenterDeadZoneRadius = 5f;
        private float _maxAngle;
        private float _wheelFreeSpeed;

        private RectTransform _wheelRect;
        private float _wheelAngle;
        private float _wheelTempAngle;
        private float _wheelNewAngle;

        private bool _isHold;

        private Vector2 _wheelCenter;
        private Vector2 _touchPos;

        public float Value
        {
            get { return _wheelAngle/_maxAngle; }
        }

        protected override void Start()
        {
            base.Start();

            _wheelRect = GetComponent<RectTransform>();
            _wheelCenter = _wheelRect.position;
            _maxAngle = GameConfig.SteerMaxAngle;
            // The return step is applied per frame, not per second, so the return speed follows
            // the frame rate.
            _wheelFreeSpeed = GameConfig.SteerRestoreSpeed * 100f;
        }

        [JetBrains.Annotations.UsedImplicitly]
        private void Update()
        {
            if (_isHold)
            {
                // The angle from straight up is unsigned, so the side of center the touch is on
                // sets the sign. On the right, moving from the top (0) to the side (90) adds 90;
                // on the left, the same sweep subtracts 90.
                _wheelNewAngle = Vector2.Angle(Vector2.up, _touchPos - _wheelCenter);
                // Inside the dead zone the angle is not applied, but the reference angle below
                // still updates, so passing through the center causes no jump.
                if (Vector2.Distance(_touchPos, _wheelCenter) > CenterDeadZoneRadius)
                {
                    if (_touchPos.x > _wheelCenter.x)
                    {
                        _wheelAngle += _wheelNewAngle - _wheelTempAngle;
                    }
                    else
                    {
                        _wheelAngle -= _wheelNewAngle - _wheelTempAngle;
                    }
                }
                if (_wheelAngle > _maxAngle)
                {
                    _wheelAngle = _maxAngle;
                }
                else if (_wheelAngle < -_maxAngle)
                {
                    _wheelAngle = -_maxAngle;
                }
                _wheelTempAngle = _wheelNewAngle;
            }
            else if (!Mathf.Approximately(0, _wheelAngle))
            {
                // A remaining angle smaller than one step snaps to zero. The return skips the
                // rotation update on this frame, and the next frame, now at zero, applies it.
                if (Mathf.Abs(_wheelFreeSpeed) > Mathf.Abs(_wheelAngle))
                {
                    _wheelAngle = 0;
                    return;
                }
                if (_wheelAngle > 0)
                {
                    _wheelAngle -= _wheelFreeSpeed;
                }
                else
                {
                    _wheelAngle += _wheelFreeSpeed;
                }
            }
            // The angle is negated so that a positive angle, steering right, turns the wheel
            // clockwise on screen.
            _wheelRect.eulerAngles = new Vector3(0f,0f, -_wheelAngle);
        }


        public void OnPointerDown(PointerEventData data)
        {
            data.Use();

            _isHold = true;
            _touchPos = data.position;
            _wheelTempAngle = Vector2.Angle(Vector2.up, data.position - _wheelCenter);
        }

       
        public void OnDrag(PointerEventData data)
        {
            data.Use();
			
            _touchPos = data.position;
        }


        public void OnEndDrag(PointerEventData data)
        {
            _isHold = false;
        }

        /// <summary>
        /// A tap that never passes the drag threshold gets no end-drag, so lifting also releases.
        /// </summary>
        public void OnPointerUp(PointerEventData data)
        {
            _isHold = false;
        }
    }
}
