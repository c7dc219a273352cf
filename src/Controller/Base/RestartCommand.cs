/*
 * Restarts the game from scratch. It shows the loading screen, resets the player model, writes the
 * same starting values used at first login (level 1, starting coins, vehicle 1) and logs in again.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.Service.BackEnd;
using strange.extensions.command.impl;

namespace Assets.Scripts.Controller.Base
{
    public class RestartCommand : EventCommand
    {
        [Inject] public IPlayerModel playerModel { get; set; }
        [Inject] public IBackEndService backEndService { get; set; }
        
        public override void Execute()
        {
            // The loading screen is requested before the reset and login.
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            
            playerModel.Reset();
            playerModel.LastLevelIndex = 1;
            playerModel.Coin = GameConfig.InitCoinAmount;
            playerModel.AddVehicle(new VehicleStateVo(1));
            backEndService.Login();
        }
    }
}
