/*
 * Holds references to a start piece and an end piece, with no behaviour.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
  public class RoadContainer : EventView
  {
    public GameObject StartPiece;
    public GameObject EndPiece;
  }
}
