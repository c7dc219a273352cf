using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class LevelTests
    {
        [Fact]
        public void ALevelPlayedToTheFinishPaysItsCoinsAndShowsTheSuccessScreen()
        {
            var shown = new GameRun().Play("wait 3", "click OnSelectClick", "wait 1", "click OnPlayClick", "wait 1",
                "click OnConfirm", "wait 2", "trigger TimerStarterView", "down ThrottleView", "wait 2",
                "up ThrottleView", "trigger CoinView", "trigger TimerStopperView", "trigger FinishPoint", "wait 6", "show");
            Assert.Contains("screen: SuccessScreen", shown);
            Assert.Contains("CollectedCoinLabel: 1/3", shown);
            Assert.Contains("TotalCoinLabel: 63", shown);
        }
    }
}
