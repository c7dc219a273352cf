using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class ScreenTests
    {
        [Fact]
        public void BuyingAnEngineLevelThroughTheConfirmPanelCostsItsPrice()
        {
            var shown = new GameRun().Play("wait 3", "click OnUpgradeClick", "wait 1",
                "click OnUpgradeClick", "click OnConfirmClick", "wait 1", "show");
            Assert.Contains("/Coin: 400", shown);
            Assert.Contains("UpgradeItem(Clone)/LevelBar = 1", shown);
        }

        [Fact]
        public void BuyingACarWithTooFewCoinsOpensTheEarnCoinPanel()
        {
            var shown = new GameRun().Play("wait 3", "click OnCarSelectClick 1", "click OnBuyClick", "show");
            Assert.Contains("CarName: TRUCK", shown);
            Assert.Contains("panels: ConfirmPanel", shown);
            Assert.Contains("/Coin: 500", shown);
        }

        [Fact]
        public void LevelScreenShowsAPageOfTenLevels()
        {
            var shown = new GameRun().Play("wait 3", "click OnSelectClick", "wait 1", "show");
            Assert.Contains("screen: LevelScreen", shown);
            Assert.Contains("Level10/NameLabel: 10", shown);
        }
    }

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
