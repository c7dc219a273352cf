/*
 * Hands the injected player model to the back end's SaveGame; what is stored and where depends on
 * the bound IBackEndService.
 */
using Assets.Scripts.Model;
using Assets.Scripts.Service.BackEnd;
using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Base
{
    public class SaveCommand : EventCommand
    {
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IBackEndService backendService { get; set; }

        public override void Execute()
        {
            backendService.SaveGame(playerModel);
        }
    }
}
