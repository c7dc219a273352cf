/*
 * Drives level 1 and the levels after it through GameRun as scripted input lines: waits, clicks,
 * triggers, pointer presses and keys. Each test asserts on the text that its "show" lines print.
 * Most tests enter the level through the Play helper. Tests that need a second start on the same
 * PlayerPrefs file build one GameRun and call Play twice. Tests that change static GameConfig
 * values set them back in finally, so later tests see the defaults.
 */
using System.Linq;
using Assets.Scripts.Config;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The shared "engine" collection makes xUnit run these classes one after another, not in
    /// parallel. They share the host, static GameConfig values and the environment variable that
    /// GameRun sets.
    /// </summary>
    [Collection("engine")]
    public class LevelTests
    {
        // From the start into level 1 with control type A (a leading "B" picks type B).
        static string Play(params string[] lines) =>
            new GameRun().Play(new[] { "wait 3", "click OnSelectClick", "wait 1", "click OnPlayClick", "wait 1" }
                .Concat(lines.FirstOrDefault() == "B" ? new[] { "click OnControllerTypeClick 1" } : new string[0])
                .Concat(new[] { "click OnConfirm", "wait 2" }).Concat(lines.SkipWhile(l => l == "B")).ToArray());

        /// <summary>
        /// Keeps the output from the last "screen:" onward, which is the dump of the final show. If
        /// nothing was shown, LastIndexOf gives -1 and Substring throws.
        /// </summary>
        static string Last(string shown) => shown.Substring(shown.LastIndexOf("screen:"));

        [Fact]
        public void ALevelPlayedToTheFinishPaysItsCoinsAndShowsTheSuccessScreen()
        {
            // The timer runs for about 2 s, which earns 3 stars. The total of 63 is 1 coin x 3
            // stars + 60, the same 60 that a finish without coins pays in the pause-resume test
            // below.
            var shown = Play("trigger TimerStarterView", "down ThrottleView", "wait 2",
                "up ThrottleView", "trigger CoinView", "trigger TimerStopperView", "trigger FinishPoint", "wait 6", "show");
            Assert.Contains("screen: SuccessScreen", shown);
            Assert.Contains("CollectedCoinLabel: 1/3", shown);
            Assert.Contains("TotalCoinLabel: 63", shown);
            Assert.Contains("brake 1, steer -1", shown);
        }

        [Fact]
        public void AllCoinsEarnTheBonusTheTimeGivesTheStarsAndTheNextLevelIsUnlockedAndSaved()
        {
            var run = new GameRun();
            // Built on one GameRun so that the second Play starts again on the same prefs file.
            // The coin triggers and the 36 s wait make the timed span about 38 s, which gives 2
            // stars.
            var shown = run.Play("wait 3", "click OnSelectClick", "wait 1", "click OnPlayClick", "wait 1", "click OnConfirm", "wait 2",
                "trigger TimerStarterView", "trigger CoinView", "wait 1", "trigger CoinView", "wait 1", "trigger CoinView", "wait 36",
                "trigger TimerStopperView", "trigger FinishPoint", "wait 6", "show");
            Assert.Contains("BonusLabel: 25", shown);
            Assert.Contains("TotalCoinLabel: 91", shown);   // 3 coins x 2 stars (38 s) + 60 + 25
            // In the second start, 591 is the 500 starting coins plus the 91 earned. Star2 without
            // Star3 shows the two stars, and Level2 now carries the highlight colour.
            shown = run.Play("wait 3", "click OnSelectClick", "wait 1", "show");
            Assert.Contains("Level1/Stars/StarContainer/Star2", shown);
            Assert.DoesNotContain("Level1/Stars/StarContainer/Star3", shown);
            Assert.Contains("ContentContainer/Level2 [image (1, 0.8, 0, 1)]", shown);
            Assert.Contains("CoinLabel: 591", shown);
        }

        [Fact]
        public void UpgradeLevelsSetTheCarsValuesFromCarData()
        {
            var shown = new GameRun().Play("wait 3", "click OnUpgradeClick", "wait 1", "click OnUpgradeClick", "click OnConfirmClick",
                "wait 1", "click OnPlayClick", "wait 1", "click OnPlayClick", "wait 1", "click OnConfirm", "wait 2", "show");
            Assert.Contains("car on: throttle 0, brake 0, steer 0, speed 0, x 0, engine 2300/0.45, brakes 2500, tires 1, mass 1200", shown);
        }

        [Fact]
        public void PedalsAndWheelSetTheInputsAndLights()
        {
            var shown = Play("down BrakeView", "frames 1", "show", "up BrakeView", "down ReverseView", "frames 1", "show",
                "up ReverseView", "down SteerView2 100 0", "drag SteerView2 100 100", "frames 1", "show", "up SteerView2", "frames 1", "show");
            var shows = shown.Split("screen:").Skip(1).ToArray();
            // The brake gives brake 1 and the red light, and reverse gives throttle -1 and the
            // white light. A 100-pixel drag from (100, 0) gives steer -0.25. At the default
            // SteerRestoreSpeed of 5, the wheel reads 0 one frame after release.
            Assert.Contains("throttle 0, brake 1, steer 0, speed 0, x 0", shows[0]);
            Assert.Contains("red on, white off", shows[0]);
            Assert.Contains("throttle -1, brake 0", shows[1]);
            Assert.Contains("red off, white on", shows[1]);
            Assert.Contains("throttle 0, brake 0, steer -0.25", shows[2]);
            Assert.Contains("steer 0,", shows[3]);
        }

        [Fact]
        public void ATapOnTheWheelWithNoDragLetsItReturnToTheCenter()
        {
            GameConfig.SteerRestoreSpeed = 0.05f;   // 5 degrees a frame, so the wheel is still turned when tapped
            try
            {
                // The wheel is first turned and released. Then a press and release with no drag
                // comes in between. Twenty frames later, steer must read 0.
                var shown = Play("down SteerView2 100 0", "drag SteerView2 100 100", "frames 1", "up SteerView2",
                    "down SteerView2 100 0", "up SteerView2", "frames 20", "show");
                Assert.Contains("steer 0,", shown);
            }
            finally { GameConfig.SteerRestoreSpeed = 5f; }
        }

        [Fact]
        public void AFinishResumedFromPauseIsScoredOnceAndALaterFallKeepsTheSuccessScreen()
        {
            // The later FailPlane trigger must not replace the success screen. A total of 60 means
            // the finish was paid only once across the pause and resume.
            var shown = Play("trigger FinishPoint", "key Escape", "frames 1", "click OnResumeClick", "wait 3",
                "trigger FailPlane", "wait 3", "show");
            Assert.Contains("screen: SuccessScreen", Last(shown));
            Assert.Contains("TotalCoinLabel: 60", Last(shown));
        }

        [Fact]
        public void TiltSteersWithControlBOnlyWhilePlaying()
        {
            // A tilt of 0.25 prints steer 0.5. After the finish, the -0.5 tilt is ignored, so the
            // second show still reads 0.5. That makes two matches, and steer -1 never appears.
            var shown = Play("B", "tilt 0.25", "frames 1", "show", "trigger FinishPoint", "tilt -0.5", "frames 2", "show");
            Assert.Contains("Controls/TypeB/Throttle/Pedal", shown);
            Assert.DoesNotContain("steer -1", shown);
            Assert.Equal(2, shown.Split("steer 0.5,").Length - 1);
        }

        [Fact]
        public void TheTimerRunsBetweenItsTriggersAndACoinCountsOnce()
        {
            // The timer runs from its starter, one second in, to its stopper two seconds later.
            // The final 2 s wait adds nothing. The second CoinView trigger keeps the count at 1.
            var shown = Play("wait 1", "trigger TimerStarterView", "trigger CoinView", "trigger CoinView", "wait 2",
                "trigger TimerStopperView", "wait 2", "show");
            Assert.Contains("TimeLabel: 00:02.0", shown);
            Assert.Contains("CollectedCoinLabel: 1/3", shown);
        }

        [Fact]
        public void PauseStopsTimeAndResumeGoesOn()
        {
            // One second passes before Escape and one after resume. The 2 s spent paused at time
            // scale 0 do not count, so the label reads 00:02.0.
            var shown = Play("trigger TimerStarterView", "wait 1", "key Escape", "frames 1", "wait 2", "show",
                "click OnResumeClick", "wait 1", "show");
            Assert.Contains("screen: PauseScreen", shown);
            Assert.Contains("time scale 0", shown);
            Assert.Contains("TimeLabel: 00:02.0", Last(shown));
            Assert.Contains("time scale 1", Last(shown));
        }

        [Fact]
        public void ChangeCameraCyclesAndIsSaved()
        {
            var run = new GameRun();
            var shown = run.Play("wait 3", "click OnSelectClick", "wait 1", "click OnPlayClick", "wait 1", "click OnConfirm", "wait 2",
                "click OnChangeCameraClick", "show", "click OnChangeCameraClick", "show", "click OnChangeCameraClick", "show",
                "click OnChangeCameraClick");
            // Takes the camera part of each printed car line. The fourth click returns to
            // SmoothFollow 20, and the second start shows that this mode was saved.
            var modes = shown.Split('\n').Where(l => l.StartsWith("car")).Select(l => l.Substring(l.IndexOf("camera")));
            Assert.Equal(new[] { "camera SmoothFollow 20, time scale 1", "camera AttachTo , time scale 1", "camera SmoothFollow 5, time scale 1" }, modes);
            Assert.Contains("camera SmoothFollow 20", run.Play("wait 3", "click OnSelectClick", "wait 1",
                "click OnPlayClick", "wait 3", "show"));
        }

        [Fact]
        public void AnEmptyTankFailsTheRunAndTheNextStartOffersFuel()
        {
            // Sixty seconds of throttle empties the tank. Confirming the fuel offer refills
            // FuelBar to 100 and costs the 200 fuel price, so the coins go from 500 to 300.
            var shown = Play("down ThrottleView", "wait 60", "show", "click OnCancelClick", "click OnRetryClick", "wait 1", "show",
                "click OnConfirmClick", "wait 3", "show");
            Assert.Contains("FailScreen(Clone)/Icon [image fuelCanIcon]", shown);
            Assert.Contains("panels: AdPanel", shown);
            Assert.Contains("ConfirmPanel(Clone)/Title: Out of Fuel", shown);
            Assert.Contains("FuelBar = 100", Last(shown));
            Assert.Contains("CoinLabel: 300", Last(shown));
        }

        [Fact]
        public void TooFewGroundedWheelsForLongerThanStuckTimeFailTheRun()
        {
            // The HUD is still up at 2.9 s and the fail screen is up by 3.2 s, so the stuck time
            // lies between them.
            var shown = Play("ground 3", "wait 2.9", "show", "wait 0.3", "show");
            Assert.Contains("screen: HudScreen", shown);
            Assert.Contains("FailScreen(Clone)/Icon [image damagedIcon]", Last(shown));
        }

        [Fact]
        public void TheFailPlaneExplodesTheCarAndFailsTheRun()
        {
            var shown = Play("trigger FailPlane", "wait 3", "show");
            Assert.Contains("FailScreen(Clone)/Icon [image explosionIcon]", shown);
            Assert.DoesNotContain("throttle", shown);   // the car is hidden
        }

        [Fact]
        public void TheThirdFailGivesTheUpgradeAdviceThatLeadsToTheUpgradeScreen()
        {
            var fail = new[] { "trigger FailPlane", "wait 3", "click OnCancelClick", "click OnRetryClick", "wait 3" };
            var shown = Play(fail.Concat(fail).Concat(new[] { "trigger FailPlane", "wait 3", "show", "click OnConfirmClick", "wait 3", "show" }).ToArray());
            Assert.Contains("AlertPanel(Clone)/Icon [image upgradeIcon]", shown);
            Assert.Contains("screen: UpgradeScreen", Last(shown));
        }

        [Fact]
        public void EveryThirdLevelOpensTheRateUsPanelAndLaterReturnsToTheSuccessScreen()
        {
            // After two wins, the third finish opens the rate-us panel. Choosing later brings back
            // the success screen for level 3.
            var win = new[] { "trigger FinishPoint", "wait 6", "click OnNextClick", "wait 3" };
            var shown = Play(win.Concat(win).Concat(new[] { "trigger FinishPoint", "wait 6", "show", "click OnLaterClick", "frames 1", "show" }).ToArray());
            Assert.Contains("panels: RateUsPanel", shown);
            Assert.Contains("Title: Level 3", Last(shown));
        }
    }
}
