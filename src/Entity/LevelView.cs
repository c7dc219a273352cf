/*
 * Uses the base LevelView unchanged, adding no members of its own.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Entity
{
  public class LevelView : Assets.Scripts.View.Entity.LevelView
  {
  }
}
