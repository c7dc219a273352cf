/*
 * Gives the level scene its StrangeIoC context: Awake creates a LevelContext and stores it in the
 * inherited context field.
 */
#region usings

using Assets.Scripts.Config;
using JetBrains.Annotations;
using strange.extensions.context.impl;

#endregion

namespace Assets.Scripts.Bootstrap {
    /// <summary>
    /// Bootstrapping for the actual level scene
    /// </summary>
    public class LevelBootstrap : ContextView {

        #region Private Methods

        [UsedImplicitly]
        private void Awake() {
            // Passing this view ties the new context to this scene object rather than to a global
            // instance.
            context = new LevelContext(this);
        }

        #endregion
    }
}
