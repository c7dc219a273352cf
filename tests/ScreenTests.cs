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
}
