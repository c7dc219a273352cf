using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Config
{
    /// <summary>
    /// Context of an environment scene (scenery only: nothing in it is mediated).
    /// </summary>
    public class EnvironmentContext : MVCSContext
    {
        public EnvironmentContext(MonoBehaviour view) : base(view)
        {
        }
    }
}
