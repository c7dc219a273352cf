using Assets.Scripts.Config;
using Assets.Scripts.Controller.Game;
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Controller.Load;
using strange.extensions.context.api;
using UnityEngine;

namespace Assets.Tests.Level.Scripts
{
    /// <summary>
    /// Context for level tests: the main context's bindings, started with test data
    /// (InitTestLevelCommand) instead of the saved player, then the first test level is loaded.
    /// </summary>
    public class LevelTestContext : MainContext
    {
        public LevelTestContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();
            commandBinder.Unbind(ContextEvent.START);
            // Typed keys are dispatched as events: "r" restarts the level.
            mediationBinder.Bind<KeyboardListenerView>().To<KeyboardListenerMediator>();
            commandBinder.Bind("r").To<RetryCommand>();
            commandBinder.Bind(ContextEvent.START)
                .InSequence()
                .To<AddKeyboardListener>()
                .To<InitTestLevelCommand>()
                .To<LoadLevelCommand>()
                .Once();
        }
    }
}
