/*
 * Tracks the road piece the player touched last. Each PlayerContact from the mediated Road writes
 * that piece's Index to the game model's LastRoadPieceIndex.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Entity
{
  public class RoadMediator : EventMediator
  {
    [Inject] public Road view { get; set; }
    [Inject] public IGameModel gameModel { get; set; }

    public override void OnRegister()
    {
      view.dispatcher.AddListener(RoadPiecEvent.PlayerContact, OnResult);
    }

    private void OnResult(IEvent payload)
    {
      // Touching the same piece again leaves the stored index as it is.
      if (gameModel.LastRoadPieceIndex != view.Index)
      {
        gameModel.LastRoadPieceIndex = view.Index;
      }
    }

    public override void OnRemove()
    {
      view.dispatcher.RemoveListener(RoadPiecEvent.PlayerContact, OnResult);
    }
  }
}
