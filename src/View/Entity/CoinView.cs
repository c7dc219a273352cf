/*
 * Detects the player touching a coin and reports it twice on its dispatcher: code 0 at once, as
 * the pick animation starts, and code 1 after a half-second delay.
 */
namespace Assets.Scripts.View.Entity
{
    using System.Collections;
    using JetBrains.Annotations;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class CoinView : EventView
    {
        internal const string ResultEvent = "RESULT_EVENT";

        private Animator _animator;
        /// <summary>
        /// Set on the first player contact, so later trigger entries cannot report the coin again.
        /// </summary>
        private bool picked;

        [UsedImplicitly]
        protected override void Start()
        {
            base.Start();

            // The Animator is looked up on the first child, so the coin's first child must carry
            // one.
            _animator = transform.GetChild(0).gameObject.GetComponent<Animator>();
        }

        [UsedImplicitly]
        private void OnTriggerEnter(Collider other)
        {
            if (other.tag != "Player")
            {
                return;
            }

            if (picked)
            {
                return;
            }

            picked = true;

            _animator.SetBool("picked", true);
            dispatcher.Dispatch(ResultEvent, 0);

            StartCoroutine(OnAnimationEnd());
        }

        private IEnumerator OnAnimationEnd()
        {
            yield return new WaitForSeconds(0.5f);

            dispatcher.Dispatch(ResultEvent, 1);
        }
    }
}
