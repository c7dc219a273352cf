/*
 * Seeds a fresh player state before login: last level index 1, the configured starting coins and
 * vehicle 1. It then gives that model to the back end as its template and calls Login.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.BackEnd;
using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Base
{
    public class AuthCommand : EventCommand
    {
        [Inject] public IBackEndService backEndService { get; set; }
        [Inject] public IPlayerModel playerModel { get; set; }

        public override void Execute()
        {
            playerModel.LastLevelIndex = 1;
            playerModel.Coin = GameConfig.InitCoinAmount;
            playerModel.AddVehicle(new VehicleStateVo(1));
            
            backEndService.SetTemplate(playerModel);
            backEndService.Login();
        }
    }
}
