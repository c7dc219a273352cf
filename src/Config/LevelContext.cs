using Assets.Scripts.Controller.Game;
using Assets.Scripts.Event;
using Assets.Scripts.View.Entity;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Config
{
    /// <summary>
    /// Context of a level scene: mediates what the scene and the car hold, and runs the level's
    /// commands. Models and services come from MainContext across contexts.
    /// </summary>
    public class LevelContext : MVCSContext
    {
        public LevelContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            mediationBinder.Bind<LevelView>().To<LevelMediator>();
            mediationBinder.Bind<FinishPoint>().To<FinishPointMediator>();
            mediationBinder.Bind<FailPlane>().To<FailPlaneMediator>();
            mediationBinder.Bind<CoinView>().To<CoinMediator>();
            mediationBinder.Bind<CarLights>().To<CarLightsMediator>();

            commandBinder.Bind(GameEvent.Pause).To<PauseCommand>();
            commandBinder.Bind(GameEvent.Resume).To<ResumeCommand>();
            commandBinder.Bind(GameEvent.Retry).To<RetryCommand>();
            commandBinder.Bind(GameEvent.Success).To<SuccessCommand>();
            commandBinder.Bind(GameEvent.Failed).To<FailedCommand>();
            commandBinder.Bind(GameEvent.ChangeCamera).To<ChangeCameraCommand>();
        }
    }
}
