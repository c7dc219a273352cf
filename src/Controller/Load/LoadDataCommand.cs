/*
 * Runs the loading phase. It shows the loading screen, loads vehicle data and starts the
 * connection service with auto off. It applies any saved steering and sensitivity values over the
 * GameConfig defaults, then configures and starts the ad service. Last, it reads the bundle
 * version and loads level and reward data.
 */
using Assets.Scripts.Config;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Service;
using Assets.Scripts.Service.NetConnection;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Controller.Load
{
    public class LoadDataCommand : EventCommand
    {
        [Inject] public IGameModel gameModel { get; set; }
        [Inject] public IVehicleModel vehicleModel { get; set; }
        [Inject] public IAdService adService { get; set; }
        [Inject] public ILevelModel levelModel { get; set; }
        [Inject] public IRewardModel rewardModel { get; set; }
        [Inject] public INetConnectionService netConnectionService { get; set; }

        public override void Execute()
        {
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, GameElement.LoadingScreen);
            vehicleModel.LoadData("CarData");
            
            netConnectionService.Init(false);
            
            // Each setting replaces its GameConfig value only if that key was saved; otherwise the
            // existing config value stays.
            if (PlayerPrefs.HasKey("SteerMaxAngle"))
            {
                GameConfig.SteerMaxAngle = PlayerPrefs.GetFloat("SteerMaxAngle");
            }

            if (PlayerPrefs.HasKey("TireMaxAngle"))
            {
                GameConfig.TireMaxAngle = PlayerPrefs.GetFloat("TireMaxAngle");
            }

            if (PlayerPrefs.HasKey("Sensitivity"))
            {
                GameConfig.AccelerometerSensitivity = PlayerPrefs.GetFloat("Sensitivity");
            }

            adService.InterstitialZoneId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
            adService.InterstitialCount = 5;
            adService.RewardAmount = GameConfig.RewardCoinAmount;
            adService.InterstitialDuration = GameConfig.InterstitialAdDuration;
            adService.RewardedDuration = GameConfig.RewardedAdDuration;
            adService.RewardedZoneId = "rewardedVideoZone";
            // Init is called only after every ad field above has been set.
            adService.Init();

            
            // Takes the second dot-separated part of the version, so "1.23.4" gives 23. A version
            // with no dot makes the index out of range, and a non-numeric part makes int.Parse
            // throw.
            GameConfig.BundleVersion = int.Parse(Application.version.Split('.')[1]);

            levelModel.LoadData("LevelData");
            rewardModel.LoadData();
        }
    }
}
