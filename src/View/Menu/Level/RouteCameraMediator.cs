/*
 * On registration sets up the route camera's bounds and centres it on the current level, midway to
 * the previous one while an unlock is pending.
 */
using strange.extensions.mediation.impl;

using Assets.Scripts.View.Menu.Level;

namespace Assets.Scripts.View.Menu.Level
{
    public class RouteCameraMediator : EventMediator
    {
        [Inject]
        public RouteCamera view { get; set; }
        [Inject]
        public Model.ILevelModel levelModel { get; set; }
        [Inject]
        public Model.IPlayerModel playerModel { get; set; }

        public override void OnRegister()
        {
            view.Init();
            view.Center(levelModel.CurrentLevelIndex, levelModel.UnlockLevel);
        }

        public override void OnRemove()
        {
        }
    }
}
