/*
 * Map marker for one level. It takes its 1-based index from its GameObject name and swaps sprite
 * and glow for locked, selected and newest states, showing stars under StarContainer. Mouse down
 * records the pointer; mouse up ignores releases over UI or after a drag, then either bounces and
 * plays an invalid-click sound for a locked marker, or dispatches a click sound and Click with the
 * index. LevelButtonMediator listens for these events and sets the state properties.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using JetBrains.Annotations;
using UnityEngine.EventSystems;
using System.Collections.Generic;

using Assets.Scripts.Event;
using Assets.Scripts.Enum;

namespace Assets.Scripts.View.Menu.Level
{
    public class LevelButtonView : EventView
    {
        public SpriteRenderer Renderer;
        public Sprite LockSprite;
        public Sprite NormalSprite;
        public Sprite PlayedSprite;
        public GameObject Glow;
        public Transform StarContainer;
        public TextMesh NameLabel;
        private bool _selected = false;
        private Animation _animation;
        private Vector3 _lastPosition;
        private Vector3 _distance;
        
        public ParticleSystem Sparkles;

        private PointerEventData _eventDataCurrentPosition;
        private List<RaycastResult> _results;

        protected override void Start()
        {
            base.Start();
            // The raycast buffers exist only with an EventSystem; OnMouseUp checks
            // EventSystem.current before using them.
            if (EventSystem.current != null)
            {
                _eventDataCurrentPosition = new PointerEventData(EventSystem.current);
                _results = new List<RaycastResult>();
            }
        }

        /// <summary>
        /// Casts from the mouse position against all UI raycasters; any hit counts as the pointer
        /// being over UI.
        /// </summary>
        private bool IsPointerOverUiObject()
        {
            _eventDataCurrentPosition.position = Input.mousePosition;
            _results.Clear();
            EventSystem.current.RaycastAll(_eventDataCurrentPosition, _results);
            return _results.Count > 0;
        }

        /// <summary>
        /// Turns on the first value children of StarContainer in order and never hides any, so it
        /// relies on Init having hidden them all; value 2 shows the first two stars.
        /// </summary>
        public int StarCount
        {
            set
            {
                var c = 1;
                foreach (Transform star in StarContainer)
                {
                    if (c <= value)
                    {
                        star.gameObject.SetActive(true);
                    }
                    c++;
                }
            }
        }

        public void Init()
        {
            // Expects names like X_7, maybe with "(Clone)" added by instantiation; "X_7(Clone)"
            // gives index 7. A name without an underscore or a number after it throws here.
            var name = gameObject.name.Replace("(Clone)", string.Empty);
            _index = int.Parse(name.Split('_')[1]);
            NameLabel.text = _index.ToString();
            _animation = Renderer.GetComponent<Animation>();
            // Must follow fetching _animation, because setting Selected to false writes its
            // wrapMode.
            Selected = false;
            foreach (Transform star in StarContainer)
            {
                star.gameObject.SetActive(false);
            }
        }

        private int _index = 0;
        public int Index
        {
            get { return _index; }
        }

        /// <summary>
        /// Only stores the flag; it takes effect the next time Selected is set to true, so callers
        /// set IsLast first.
        /// </summary>
        public bool IsLast {
            set
            {
                _isLast = value;
            }
        }

        public bool Selected
        {
            get
            {
                return _selected;
            }
            set
            {
                _selected = value;
                if (_selected)
                {
                    Glow.SetActive(true);
                    // When selected, the newest level shows NormalSprite and older played levels
                    // PlayedSprite.
                    Renderer.sprite = (_isLast) ? NormalSprite : PlayedSprite;
                }
                else
                {
                    Glow.SetActive(false);
                    Renderer.sprite = PlayedSprite;
                    _animation.wrapMode = WrapMode.Once;
                }
            }
        }

        private bool _isLast = false; 

        public void LastLevel()
        {
            Glow.SetActive(false);
            Renderer.sprite = NormalSprite;
        }

        public bool IsLocked
        {
            set
            {
                // Locking hides stars and label; unlocking shows the container but leaves each
                // star's own active state as it was.
                if (value)
                {
                    Renderer.sprite = LockSprite;
                    StarContainer.gameObject.SetActive(false);
                    NameLabel.gameObject.SetActive(false);
                }
                else
                {
                    Renderer.sprite = PlayedSprite;
                    StarContainer.gameObject.SetActive(true);
                    NameLabel.gameObject.SetActive(true);
                }
                Glow.SetActive(false);
            }
        }

        [UsedImplicitly]
        private void OnMouseUp()
        {
            if (EventSystem.current != null && IsPointerOverUiObject())
            {
                return;
            }
            // Pointer travel since OnMouseDown; beyond about 31.6 pixels (squared length 1000) the
            // release counts as a map drag and is ignored.
            _distance = _lastPosition - Input.mousePosition;
            if (_distance.sqrMagnitude > 1000.0f)
            {
                return;
            }
            // Lock state is read from the current sprite, which IsLocked sets to LockSprite.
            if (Renderer.sprite == LockSprite)
            {
                _animation.wrapMode = WrapMode.Once;
                _animation.Play("MapMarkerBounce");
                dispatcher.Dispatch(LevelButtonEvent.PlayAudio, AudioClipType.InvalidClick);
                return;
            }
            dispatcher.Dispatch(LevelButtonEvent.PlayAudio, AudioClipType.Click);
            dispatcher.Dispatch(LevelButtonEvent.Click, _index);
        }

        [UsedImplicitly]
        private void OnMouseDown()
        {
            _lastPosition = Input.mousePosition;
        }

    }
}
