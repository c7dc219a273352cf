using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Load
{
    /// <summary>
    /// Compiles the shaders up front, so the first level does not stall on them.
    /// </summary>
    public class LoadShadersCommand : EventCommand
    {
        public override void Execute()
        {
            Shader.WarmupAllShaders();
        }
    }
}
