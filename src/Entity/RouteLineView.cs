/*
 * Reveals route markers among this object's direct children, whose names begin with an integer
 * index before an underscore; for example, "3_a" has index 3. JumpTo activates every marker with
 * an index up to and including the target at once. MoveTo activates the markers below the target
 * at once and queues the target's own markers for RevealDots, which shows them one at a time and
 * then raises AnimationEnd. Dispose stops the reveal.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using strange.extensions.dispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
    public class RouteLineView : EventView
    {
        #region Properties

        public Transform Markers;
        public List<GameObject> dots;

        #endregion

        #region Construct

        #endregion

        #region Methods

        public void MoveTo(int index, int fromDelta = -1)
        {
            dots = new List<GameObject>();
            foreach (Transform marker in transform)
            {
                var positionArr = marker.gameObject.name.Split('_');
                var markerIndex = int.Parse(positionArr[0]);
                if (markerIndex < index)
                {
                    marker.gameObject.SetActive(true);
                }

                if (markerIndex == index)
                {
                    dots.Add(marker.gameObject);
                }
            }

            StartCoroutine(RevealDots());
        }

        /// <summary>
        /// Each pass waits 0.2 s, shows the first queued dot and starts a fresh pass for the rest;
        /// with two dots, they appear near 0.2 s and 0.4 s, and AnimationEnd is dispatched right
        /// after the second.
        /// </summary>
        private IEnumerator RevealDots()
        {
            yield return new WaitForSeconds(.2f);
            var dot = dots.First();
            dots.Remove(dot);
            dot.SetActive(true);
            if (dots.Count > 0)
            {
                StartCoroutine(RevealDots());
            }
            else
            {
                dispatcher.Dispatch(RouteLineViewEvent.AnimationEnd);
            }
        }

        public void JumpTo(int index)
        {
            foreach (Transform marker in transform)
            {
                var positionArr = marker.gameObject.name.Split('_');
                var markerIndex = int.Parse(positionArr[0]);
                if (markerIndex <= index)
                {
                    marker.gameObject.SetActive(true);
                }
            }
        }

        public void Dispose()
        {
            // RevealDots restarts itself for each dot, so every running pass is stopped.
            StopAllCoroutines();
        }

        #endregion
    }
}
