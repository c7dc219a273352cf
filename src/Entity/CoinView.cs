/*
 * Detects the player touching a coin and starts the coin's pickup animation. It reports the pickup
 * twice on its dispatcher: 0 right away and 1 after a 0.5 second wait. CoinMediator uses these for
 * the sound and for counting and removal.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
  public class CoinView : EventView
  {
    internal const string ResultEvent = "RESULT_EVENT";

    private Animator _animator;
    private bool picked;

    [UsedImplicitly]
    protected override void Start()
    {
      base.Start();
      // The Animator is read from the first child, not from this object.
      _animator = transform.GetChild(0).gameObject.GetComponent<Animator>();
    }

    [UsedImplicitly]
    private void OnTriggerEnter(Collider other)
    {
      if (!other.CompareTag("Player"))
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
