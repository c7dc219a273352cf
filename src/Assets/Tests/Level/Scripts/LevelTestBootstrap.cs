/*
 * Builds a LevelTestContext for this view when Unity wakes the object.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using JetBrains.Annotations;

namespace Assets.Tests.Level.Scripts
{
    /// <summary>
    ///   Bootstrapper for level tests.
    /// </summary>
    public class LevelTestBootstrap : ContextView
    {
        public LevelTestBootstrap()
        {
        }

        [UsedImplicitly]
        void Awake()
        {
            // Passing this view to the context ties the new context to it, and Unity calls Awake
            // only once per instance.
            context = new LevelTestContext(this);
        }
    }
}
