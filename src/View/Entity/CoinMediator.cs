/*
 * Turns a coin's two-stage pickup report into game effects. CoinView sends 0 when the player
 * touches the coin, which only plays the pickup sound. About half a second later it sends 1, which
 * counts the coin in the last result, announces CoinChanged and destroys the coin.
 */
namespace Assets.Scripts.View.Entity
{
    using Assets.Scripts.Enum;
    using Assets.Scripts.Event;
    using Assets.Scripts.Model;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    public class CoinMediator : EventMediator
    {
        [Inject]
        public CoinView view { get; set; }

        [Inject]
        public IGameModel gameModel { get; set; }

        public override void OnRegister()
        {
            view.dispatcher.AddListener(CoinView.ResultEvent, OnResult);
        }

        private void OnResult(IEvent payload)
        {
            // Any nonzero code is treated as the final stage.
            if ((int)payload.data == 0)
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
