/*
 * Dispatches the camera check first so the canvas camera is settled, then switches to the level
 * screen.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Init
{
    public class InitRouteCommand : EventCommand
    {
        public override void Execute()
        {
            dispatcher.Dispatch(GameEvent.CheckCamera);
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, Enum.GameElement.LevelScreen);
        }
    }
}
