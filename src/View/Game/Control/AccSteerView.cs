/*
 * An empty view that gives AccSteerMediator a scene object to attach to.
 */
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Game.Control
{
    public class AccSteerView : EventView
    {
    }
}
