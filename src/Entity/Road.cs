/*
 * Marks one road piece. A Player-tagged trigger contact raises PlayerContact on the piece's
 * dispatcher, and RoadMediator reads the Index field to identify the piece. Next and Previous are
 * not read here.
 */
using Assets.Scripts.Event;
using JetBrains.Annotations;
using System;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
  public class Road : EventView
  {
    public GameObject Next;
    public GameObject Previous;
    public int Index;

    [UsedImplicitly]
    private void OnTriggerEnter(Collider other)
    {
      if (!other.gameObject.CompareTag("Player"))
      {
        return;
      }

      dispatcher.Dispatch(RoadPiecEvent.PlayerContact);
    }
  }
}
