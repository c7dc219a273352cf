/*
 * Finds the mesh renderer under the current vehicle and the Texture2D of its first material. If
 * either is missing, it logs a warning and returns.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Game
{
    public class ChangeColorCommand : EventCommand
    {
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IScreenModel screenModel { get; set; }

        public override void Execute()
        {
            var render = vehicleModel.Vehicle.GetComponentInChildren<MeshRenderer>();
            if (render == null)
            {
                Debug.LogWarning("Renderer null on ChangeColorCommand!");
                return;
            }

            // The as cast gives null for any main texture that is not a Texture2D, so that case
            // also takes the warning path.
            var texture = render.materials[0].mainTexture as Texture2D;
            if (texture == null)
            {
                Debug.LogWarning("Texture null on ChangeColorCommand!");
                return;
            }
            
        }
    }
}
