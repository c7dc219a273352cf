/*
 * Gives the garage scene its StrangeIoC context by creating a GarageContext around this view
 * during Unity's Awake.
 */
#region usings

using Assets.Scripts.Config;
using JetBrains.Annotations;
using strange.extensions.context.impl;

#endregion

namespace Assets.Scripts.Bootstrap {
    /// <summary>
    /// Bootstrapping for the garage scene
    /// </summary>
    public class GarageBootstrap : ContextView {

        #region Private Methods

        [UsedImplicitly]
        private void Awake() {
            // The context is built in Awake, so it exists before this object's Start and before
            // later frames run.
            context = new GarageContext(this);
        }

        #endregion
    }
}
