using Assets.Scripts.Config;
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
            commandBinder.Bind(ContextEvent.START)
                .InSequence()
                .To<InitTestLevelCommand>()
                .To<LoadLevelCommand>()
                .Once();
        }
    }
}
