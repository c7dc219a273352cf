/*
 * Gives the main game scene its StrangeIoC context by creating a MainContext around this view when
 * Unity wakes it.
 */
#region usings

using Assets.Scripts.Config;
using JetBrains.Annotations;
using strange.extensions.context.impl;

#endregion

namespace Assets.Scripts.Bootstrap {
    /// <summary>
    /// Bootstrapping for the game scene
    /// </summary>
    public class MainBootstrap : ContextView {

        #region Private Methods

        /// <summary>
        /// The attribute marks Awake as called by Unity at runtime, not from project code.
        /// </summary>
        [UsedImplicitly]
        private void Awake() {
            context = new MainContext(this);
        }

        #endregion
    }
}
