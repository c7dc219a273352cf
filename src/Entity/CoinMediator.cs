/*
 * Handles the two-step coin pickup reported by CoinView. A payload of 0 plays the pickup sound.
 * Any other value adds one to the collected coin count, dispatches CoinChanged and destroys the
 * coin.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
  public class CoinMediator : EventMediator
  {
    [Inject] public CoinView view { get; set; }
    [Inject] public IGameModel gameModel { get; set; }

    public override void OnRegister()
    {
      view.dispatcher.AddListener(CoinView.ResultEvent, OnResult);
    }

    private void OnResult(IEvent payload)
    {
      // CoinView sends 0 on contact and 1 half a second later, after its pickup animation.
      int pickResult = (int)payload.data;
      if (pickResult == 0)
      {
        dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.PickCoin);
      }
      else
      {
        gameModel.LastResult.CollectedCoin++;
        dispatcher.Dispatch(GameEvent.CoinChanged);
        Destroy(gameObject);
      }
    }

    public override void OnRemove()
    {
      view.dispatcher.RemoveListener(CoinView.ResultEvent, OnResult);
    }
  }
}
