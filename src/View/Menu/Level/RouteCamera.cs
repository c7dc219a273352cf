/*
 * Pannable orthographic camera over the level map. Init computes clamp bounds from the Range
 * sprite; LateUpdate turns a mouse drag into a target position; Update eases toward that target,
 * clamps to the bounds and moves the cloud layer in parallax. Center jumps straight to a marker,
 * or midway between it and the previous one during an unlock.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using JetBrains.Annotations;
using UnityEngine.EventSystems;

using Assets.Scripts.Event;

namespace Assets.Scripts.View.Menu.Level
{
    [RequireComponent(typeof(Camera))]
    public class RouteCamera: EventView
    {
        public Transform Markers;
        public Transform Clouds;
        /// <summary>
        /// World units moved per pixel of drag.
        /// </summary>
        public float MouseSensitivity = 0.01f;
        /// <summary>
        /// Factor for the per-frame Lerp toward the target; higher values follow the drag faster.
        /// </summary>
        [Range(0.0f, 10.0f)]
        public float Smoothing = 1.5f;
        public SpriteRenderer Range;

        private Vector3 _lastPosition;
        private Vector3 _downPosition;

        private PointerEventData _eventDataCurrentPosition;
        private List<RaycastResult> _results;

        private Vector3 _tempPos;
        private Vector3 _deltaPos;
        private Vector3 _targetPos = Vector3.zero;

        /// <summary>
        /// Packs min x, max x, min y and max y for the camera position.
        /// </summary>
        private Vector4 _range;

        public void Init()
        {
            Range.sharedMaterial.shader = Shader.Find(Range.sharedMaterial.shader.name);
            _tempPos = new Vector3();
            var size = gameObject.GetComponent<Camera>().orthographicSize;
            var aspect = gameObject.GetComponent<Camera>().aspect;
            // Insets the sprite bounds by half the view: orthographicSize is half the height,
            // times aspect half the width. Size 5, aspect 1.6 and bounds x -20 to 20 give x -12 to
            // 12; y is widened by 1 on each side, so the view may overhang vertically.
            _range = new Vector4(Range.bounds.min.x + size * aspect, Range.bounds.max.x - size * aspect, Range.bounds.min.y + size - 1.0f, Range.bounds.max.y - size + 1.0f);
            Camera.SetupCurrent(GetComponent<Camera>());
            transform.eulerAngles = Vector3.zero;
        }

        private bool IsPointerOverUiObject()
        {
            if (EventSystem.current != null)
            {
                _eventDataCurrentPosition = new PointerEventData(EventSystem.current);
                _results = new List<RaycastResult>();
            }
            _eventDataCurrentPosition.position = Input.mousePosition;
            _results.Clear();
            EventSystem.current.RaycastAll(_eventDataCurrentPosition, _results);
            return _results.Count > 0;
        }

        [UsedImplicitly]
        void Update()
        {
            // Closes about deltaTime*Smoothing of the remaining gap each frame; 1.5 at 60 fps
            // moves about 2.5% per frame.
            transform.position = Vector3.Lerp(transform.position, _targetPos, Time.deltaTime * Smoothing);
            KeepInRange();
            MoveClouds();
        }

        [UsedImplicitly]
        void LateUpdate() {
            // Presses and drags over UI leave the target unchanged.
            if (EventSystem.current != null && IsPointerOverUiObject()) {
                return;
            }
            if (Input.GetMouseButtonDown(0)
                )
            {
                _lastPosition = Input.mousePosition;
                // The target comes from the camera position at press time plus the total pointer
                // offset, not from per-frame steps.
                _downPosition = transform.position;
            }

            if (Input.GetMouseButton(0)) {
                _deltaPos = Input.mousePosition - _lastPosition;
                // Subtracting moves the map with the pointer: dragging right moves the camera
                // left.
                _targetPos.x = _downPosition.x - _deltaPos.x * MouseSensitivity;
                _targetPos.y = _downPosition.y - _deltaPos.y * MouseSensitivity;
                _targetPos.z = -2;
            }
        }

        private void MoveClouds()
        {
            // Clouds move a tenth as far as the camera on x, in the opposite direction.
            _tempPos.x = -transform.position.x / 10.0f;
            _tempPos.y = 0.0f;
            _tempPos.z = 0.0f;
            Clouds.transform.position = _tempPos;
        }

        private void KeepInRange()
        {
            _tempPos = transform.position;
            _tempPos.x = Mathf.Clamp(_tempPos.x, _range.x, _range.y);
            _tempPos.y = Mathf.Clamp(_tempPos.y, _range.z, _range.w);
            transform.position = _tempPos;
        }

        public void Center(int index, bool unlocked)
        {
            // Markers are 1-based; zero or below falls back to the first marker.
            if (index <= 0)
            {
                index = 1;
            }
            var child = Markers.GetChild(index - 1);
            if (unlocked && index > 1)
            {
                // During an unlock the camera starts halfway between the new marker and the
                // previous one.
                var diff = Markers.GetChild(index - 2).position - child.position;
                _tempPos = child.position + diff / 2.0f;
            }
            else
            {
                _tempPos = child.position;
            }
            // Jumps to the point at z -20 and targets the same point at z -2, so afterward only z
            // eases.
            _tempPos.z = -20;
            transform.position = _tempPos;
            _targetPos = _tempPos;
            _targetPos.z = -2;
            KeepInRange();
            MoveClouds();
        }

    }

}
