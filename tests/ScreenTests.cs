/*
 * Tests the garage, upgrade, car, fuel, level-select and settings screens by playing scripted
 * input through GameRun and reading the printed screens. The coin amounts follow from 500 starting
 * coins, 100 per rewarded ad and a fuel price of 200. Tests that change static GameConfig put the
 * defaults back in finally.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Config;
using Assets.Scripts.Model.Vo;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class ScreenTests
    {
        // From the start through a level's pause screen to the extra settings screen.
        static readonly string[] ToExtraSettings = { "wait 3", "click OnSelectClick", "wait 1", "click OnPlayClick", "wait 1",
            "click OnConfirm", "wait 3", "click OnPauseClick", "wait 1", "click OnExtraSettingsClick", "wait 1" };

        /// <summary>
        /// Flattens a mix of single strings and string arrays into one script. Any part that is
        /// neither a string nor a string array throws on the cast.
        /// </summary>
        static string[] Lines(params object[] parts) =>
            parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();

        [Fact]
        public void BuyingAnEngineLevelThroughTheConfirmPanelCostsItsPrice()
        {
            // Buying the first engine level takes the coins from 500 to 400, so that level costs
            // 100.
            var shown = new GameRun().Play("wait 3", "click OnUpgradeClick", "wait 1",
                "click OnUpgradeClick", "click OnConfirmClick", "wait 1", "show");
            Assert.Contains("/Coin: 400", shown);
            Assert.Contains("UpgradeItem(Clone)/LevelBar = 1", shown);
        }

        [Fact]
        public void BrakesBoughtToTheTopShowFullAndTooFewCoinsOpenTheEarnCoinPanel()
        {
            // Two ads raise the coins to 700. A suffix such as "@2" picks the second button with
            // that handler, and the bar order asserted below shows this is brakes.
            var ads = Enumerable.Repeat(new[] { "click OnEarnCoinClick", "wait 1", "click OnConfirmClick" }, 2).SelectMany(a => a).ToArray();
            var buy = Enumerable.Repeat(new[] { "click OnUpgradeClick@2", "frames 1", "click OnConfirmClick", "wait 1" }, 3).SelectMany(a => a).ToArray();
            var shown = new GameRun().Play(Lines("wait 3", "click OnUpgradeClick", "wait 1", ads, buy, "show", "click OnUpgradeClick", "frames 1", "show"));
            var full = shown.Substring(0, shown.LastIndexOf("screen:"));
            var bars = full.Split('\n').Where(l => l.Contains("/LevelBar = ")).Select(l => l.Trim().Split(' ').Last());
            // The three brake levels use up all 700 coins. The following engine click, made with 0
            // coins, opens the Not Enough Coins panel.
            Assert.Equal(new[] { "0", "3", "0" }, bars);   // engine, brakes, tires
            Assert.Contains("PriceLabel: Full", full);
            Assert.Contains("/Coin: 0", full);
            Assert.Contains("ConfirmPanel(Clone)/Title: Not Enough Coins", shown);
        }

        [Fact]
        public void BuyingACarWithTooFewCoinsOpensTheEarnCoinPanel()
        {
            // With only 500 coins, the truck can't be bought, so a confirm panel opens and the
            // coins stay at 500.
            var shown = new GameRun().Play("wait 3", "click OnCarSelectClick 1", "click OnBuyClick", "show");
            Assert.Contains("CarName: TRUCK", shown);
            Assert.Contains("panels: ConfirmPanel", shown);
            Assert.Contains("/Coin: 500", shown);
        }

        [Fact]
        public void ABoughtCarIsOwnedAndSavedAndOnlyOwnedCarsCanBeSelected()
        {
            // Ten ads make 1500 coins. Buying the truck leaves CoinLabel at 0, so the truck costs
            // 1500. The first OnSelectClick, made before the purchase, leaves the player in the
            // garage.
            var ads = Enumerable.Repeat(new[] { "click OnEarnCoinClick", "wait 1", "click OnConfirmClick" }, 10).SelectMany(a => a).ToArray();
            var run = new GameRun();
            var shown = run.Play(Lines("wait 3", "click OnCarSelectClick 1", "wait 1", "click OnSelectClick", "wait 1", "show", ads,
                "click OnBuyClick", "frames 1", "click OnConfirmClick", "click OnSelectClick", "wait 1", "show"));
            Assert.Contains("screen: GarageScreen", shown);
            Assert.Contains("screen: LevelScreen", shown);
            Assert.Contains("CoinLabel: 0", shown);
            var again = run.Play("wait 3", "show");
            Assert.Contains("CarName: TRUCK", again);
            // After the restart, the truck is still the current car and has no price label,
            // because it is owned.
            Assert.DoesNotContain("PriceLabel", again);
        }

        [Fact]
        public void FuelIsBoughtWithCoins()
        {
            // With the tank emptied, the fuel label prices a refill at 200. Buying it leaves 300
            // of 500 coins and removes the label.
            var shown = new GameRun().Play(Lines(ToExtraSettings, "click OnClearFuelClick", "click OnCloseClick", "wait 1",
                "click OnMenuMenuClick", "wait 3", "show", "click OnFuelClick", "wait 1", "show"));
            Assert.Contains("FuelLabel: Fuel 0% - 200", shown);
            Assert.Contains("EarnCoinButton/Coin: 300", shown.Substring(shown.LastIndexOf("screen:")));
            Assert.DoesNotContain("FuelLabel", shown.Substring(shown.LastIndexOf("screen:")));
        }

        [Fact]
        public void FuelWithTooFewCoinsOffersCoinsOnlineAndGoesIntoDebtOffline()
        {
            // With the network off, fuel is bought anyway: -200 is the 200 price taken from 0
            // coins.
            var shown = new GameRun().Play(Lines(ToExtraSettings, "click OnClearFuelClick", "click OnClearClick", "click OnCloseClick", "wait 1",
                "click OnMenuMenuClick", "wait 3", "click OnFuelClick", "frames 1", "show", "click OnCancelClick", "net off", "click OnFuelClick", "wait 1", "show"));
            Assert.Contains("ConfirmPanel(Clone)/Title: Not Enough Coins", shown);
            Assert.Contains("EarnCoinButton/Coin: -200", shown);
        }

        [Fact]
        public void EscapeInTheGarageAsksAndConfirmingQuits()
        {
            // The quit call is seen only on Console, so stdout is redirected while the game runs
            // and restored in finally.
            var console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                var shown = new GameRun().Play("wait 3", "key Escape", "frames 1", "show", "click OnConfirmClick");
                Assert.Contains("ConfirmPanel(Clone)/Title: Quit Game", shown);
            }
            finally { Console.SetOut(console); }
            Assert.Contains("Application.Quit", printed.ToString());
        }

        [Fact]
        public void LevelScreenLocksLevelsPastTheLastSelectsItAndPages()
        {
            // Page one holds buttons Level1 to Level10. On the next page, Level2 shows 12 and
            // there is no Level3, so that page has two levels.
            var shown = new GameRun().Play("wait 3", "click OnSelectClick", "wait 1", "show", "click OnNextClick", "show");
            var first = shown.Substring(0, shown.LastIndexOf("screen:"));
            var next = shown.Substring(shown.LastIndexOf("screen:"));
            Assert.Contains("Level10/NameLabel: 10", first);
            Assert.Contains("ContentContainer/Level1 [image (1, 0.8, 0, 1)]", first);
            Assert.DoesNotContain("Level1/Lock", first);
            Assert.Contains("Level2/Lock [image]", first);
            Assert.Contains("Level2/NameLabel: 12", next);
            Assert.DoesNotContain("Level3/NameLabel", next);
        }

        [Fact]
        public void AFormerlyHighlightedButtonOnAnotherPageCanBeChosen()
        {
            // Levels 1 to 10 won (the rate-us panel after level 3 put off), so level 11 on page 2 is
            // highlighted; back on page 1 its button is level 1.
            var win = new[] { "trigger FinishPoint", "wait 6", "click OnLaterClick", "frames 1", "click OnNextClick", "wait 3" };
            // Ten wins unlock level 11. Going back a page and choosing the first button must pick
            // level 1, shown by its highlight colour and the absence of the 11 label.
            var shown = new GameRun().Play(Lines("wait 3", "click OnSelectClick", "wait 1", "click OnPlayClick", "wait 1", "click OnConfirm",
                "wait 2", Enumerable.Repeat(win, 10).SelectMany(w => w).ToArray(), "click OnPauseClick", "wait 1", "click OnMenuMenuClick",
                "wait 3", "click OnSelectClick", "wait 1", "click OnPreClick", "click OnLevelSelect@1", "show"));
            var last = shown.Substring(shown.LastIndexOf("screen:"));
            Assert.DoesNotContain("Level1/NameLabel: 11", last);
            Assert.Contains("ContentContainer/Level1 [image (1, 0.8, 0, 1)]", last);
        }

        [Fact]
        public void FuelOutOfRangeIsPricedAsAFullOrAnEmptyTank()
        {
            // A tank above 100 % costs nothing. A tank below 0 costs one full FuelPrice.
            Assert.Equal(0, new VehicleStateVo { FuelPercent = 120 }.FuelPrice);
            Assert.Equal((int)GameConfig.FuelPrice, new VehicleStateVo { FuelPercent = -1 }.FuelPrice);
        }

        [Fact]
        public void AReplayedLevelKeepsItsResultInItsOwnSlot()
        {
            // Level 1 in 2 s (3 stars), then replayed in 40 s (2 stars): the faster result is kept.
            var shown = new GameRun().Play("wait 3", "click OnSelectClick", "wait 1", "click OnPlayClick", "wait 1", "click OnConfirm", "wait 2",
                "trigger TimerStarterView", "wait 2", "trigger TimerStopperView", "trigger FinishPoint", "wait 6", "click OnRetryClick", "wait 3",
                "trigger TimerStarterView", "wait 40", "trigger TimerStopperView", "trigger FinishPoint", "wait 6",
                "click OnMenuMenuClick", "wait 3", "click OnSelectClick", "wait 1", "show");
            // Star3 after the slower replay means the 3-star result from the 2 s run was kept.
            Assert.Contains("Level1/Stars/StarContainer/Star3 [image]", shown);
        }

        [Fact]
        public void SelectControlWrapsToCAndConfirmLoadsTheLevelWithIt()
        {
            // Clicking the previous control from A wraps around to C. The level then loads with
            // the type C pedal.
            var shown = new GameRun().Play("wait 3", "click OnSelectClick", "wait 1", "click OnPlayClick", "wait 1",
                "click OnControllerTypeClick 0", "show", "click OnConfirm", "wait 3", "show");
            Assert.Contains("ControllerTypeC(Clone): Control C", shown);
            Assert.Contains("screen: HudScreen", shown);
            Assert.Contains("Controls/TypeC/Throttle/Pedal [image]", shown);
        }

        [Fact]
        public void SettingsChangeVolumeAndLanguageAndCloseSavesThem()
        {
            var run = new GameRun();
            var shown = run.Play("wait 3", "click OnSettingsClick", "wait 1", "slide OnVolumeChange 0.25",
                "click OnLanguageClick 1", "show", "click OnCloseClick", "wait 1", "show");
            // The volume slider sets AudioListener.volume directly. The second start shows that
            // both the volume and the Arabic labels were saved on close.
            Assert.Equal(0.25f, AudioListener.volume);
            Assert.Contains("VolumeLabel: 0.25", shown);
            Assert.Contains("LanguageLabel: العربية", shown);
            Assert.Contains("SelectButton/Label: رتخا", shown);
            Assert.Contains("SelectButton/Label: رتخا", run.Play("wait 3", "show"));
            Assert.Equal(0.25f, AudioListener.volume);
        }

        [Fact]
        public void ExtraSettingsWriteGameConfigKeepTheAnglesAndGiveCash()
        {
            try
            {
                var shown = new GameRun().Play(Lines(ToExtraSettings, "slide OnSteeringAngleChange 300", "slide OnTireAngleChange 40",
                    "slide OnSensitivityChange 1.5", "click OnGiveCashClick", "click OnCloseClick", "wait 1", "click OnMenuMenuClick", "wait 3", "show"));
                Assert.Equal(1.5f, GameConfig.AccelerometerSensitivity);
                Assert.Equal(300f, PlayerPrefs.GetFloat("SteerMaxAngle"));
                Assert.Equal(40f, PlayerPrefs.GetFloat("TireMaxAngle"));
                Assert.Contains("EarnCoinButton/Coin: 10500", shown);
            }
            finally
            {
                // GameConfig is static and shared with later tests, so its defaults are put back
                // even if an assertion fails.
                GameConfig.SteerMaxAngle = 180; GameConfig.TireMaxAngle = 35; GameConfig.AccelerometerSensitivity = 0.5f;
            }
        }
    }
}
