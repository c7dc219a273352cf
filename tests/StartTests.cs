/*
 * Checks what a new player sees, the rewarded-ad coins, sound and the way saves persist between
 * starts on one PlayerPrefs file. A second Play on the same GameRun acts as a restart.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class StartTests
    {
        [Fact]
        public void NewPlayerReachesTheGarageWithStartingCoinsAndFirstCar()
        {
            var shown = new GameRun().Play("wait 3", "show");
            Assert.Contains("screen: GarageScreen", shown);
            Assert.Contains("/Coin: 500", shown);
            Assert.Contains("CarName: JEEP", shown);
        }

        [Fact]
        public void RewardedAdCreditsCoinsAndTheSaveIsRestoredAtTheNextStart()
        {
            var run = new GameRun();
            var shown = run.Play("wait 3", "click OnEarnCoinClick", "wait 1", "show");
            Assert.Contains("panels: AlertPanel", shown);
            Assert.Contains("/Coin: 600", shown);
            // The restart loads 600, the 500 starting coins plus the 100 from the ad.
            Assert.Contains("/Coin: 600", run.Play("wait 3", "show"));
        }

        [Fact]
        public void RewardedAdWithoutConnectionOpensTheAlertAndPaysNothing()
        {
            var shown = new GameRun().Play("wait 3", "net off", "click OnEarnCoinClick", "wait 1", "show");
            Assert.Contains("panels: AlertPanel", shown);
            Assert.Contains("/Coin: 500", shown);
        }

        [Fact]
        public void ClickSoundPlaysTheAudioSourceAtItsIndexAndTheSavedVolumeIsApplied()
        {
            new GameRun().Play("wait 3", "click OnUpgradeClick");
            Assert.True(GameObject.Find("Main/AudioManager/Click").GetComponent<AudioSource>().isPlaying);
            Assert.False(GameObject.Find("Main/AudioManager/CashIn").GetComponent<AudioSource>().isPlaying);
            Assert.Equal(1f, AudioListener.volume);
        }

        [Fact]
        public void OldSaveKeyIsMovedAndLoaded()
        {
            var run = new GameRun();
            run.Play("wait 3", "click OnEarnCoinClick", "wait 1");
            // Moves the save to the old key and deletes the current one. The next start must load
            // it from the old key and then remove that key.
            PlayerPrefs.SetString("hillClimbRaceSave", PlayerPrefs.GetString(Application.bundleIdentifier));
            PlayerPrefs.DeleteKey(Application.bundleIdentifier);
            PlayerPrefs.Save();
            Assert.Contains("/Coin: 600", run.Play("wait 3", "show"));
            Assert.False(PlayerPrefs.HasKey("hillClimbRaceSave"));
        }
    }
}
