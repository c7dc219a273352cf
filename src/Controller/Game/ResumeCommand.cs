/*
 * Resumes a paused run: it restores game time, re-enables the vehicle, sets the Playing state and
 * shows the HUD.
 */
using strange.extensions.command.impl;
using Assets.Scripts.Model;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using UnityEngine;
using EVP;

namespace Assets.Scripts.Controller.Game
{
    public class ResumeCommand : EventCommand
    {

        [Inject]
        public IGameModel gameModel { get; set; }

        [Inject]
        public IVehicleModel vehicleModel { get; set; }

        public override void Execute()
        {
            // Undoes the zero time scale set when pausing; without it, physics would stay frozen
            // after the HUD returns.
            Time.timeScale = 1;
            vehicleModel.Enable();

            gameModel.State = GameState.Playing;

            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.HudScreen);
        }

    }
}
