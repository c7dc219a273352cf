/*
 * Records the player's progress at a checkpoint. The view fires a single result event the first
 * time a Player-tagged collider enters its trigger. If the game is in the Playing state, the
 * mediator then stores this object's transform and the current time on the game model and
 * deactivates the checkpoint.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using JetBrains.Annotations;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
  public class CheckPoint : EventView
  {
    internal const string ResultEvent = "RESULT_EVENT";

    private bool _isCollided = false;

    [UsedImplicitly]
    private void OnTriggerEnter(Collider other)
    {
      if (_isCollided)
      {
        return;
      }

      if (!other.gameObject.CompareTag("Player"))
      {
        return;
      }

      // This is latched before the mediator checks the game state, so a contact outside Playing
      // still uses up the checkpoint for good.
      _isCollided = true;
      dispatcher.Dispatch(ResultEvent);
    }
  }

  public class CheckPointMediator : EventMediator
  {
    [Inject] public CheckPoint view { get; set; }
    [Inject] public IGameModel gameModel { get; set; }

    public override void OnRegister()
    {
      view.dispatcher.AddListener(CheckPoint.ResultEvent, OnResult);
    }

    private void OnResult()
    {
      if (gameModel.State != Enum.GameState.Playing)
      {
        return;
      }

      gameModel.LastCheckPoint = transform;
      gameModel.CheckPointTime = gameModel.CurrentTime;
      gameObject.SetActive(false);
    }

    public override void OnRemove()
    {
      view.dispatcher.RemoveListener(CheckPoint.ResultEvent, OnResult);
    }
  }
}
