/*
 * Builds this scene's StrangeIoC context when Unity wakes the object: an EnvironmentContext is
 * created around this view and stored in the inherited context field.
 */
#region usings

using Assets.Scripts.Config;
using JetBrains.Annotations;
using strange.extensions.context.impl;

#endregion

namespace Assets.Scripts.Bootstrap {
    /// <summary>
    /// Bootstrapping for the environment scene
    /// </summary>
    public class EnvironmentBootstrap : ContextView {

        #region Private Methods

        /// <summary>
        /// Unity calls Awake by reflection, so this annotation keeps code analysis from reporting
        /// it as unused.
        /// </summary>
        [UsedImplicitly]
        private void Awake() {
            context = new EnvironmentContext(this);
        }

        #endregion
    }
}
