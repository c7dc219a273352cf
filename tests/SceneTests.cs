/*
 * Checks the test scenes, language switching and the on-screen log. Some tests start the host in a
 * test mode; the others inspect live GameObjects after Play returns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class SceneTests
    {
        /// <summary>
        /// Looks up a label by its full hierarchy path. If no object has that path, Find returns
        /// null and GetComponent throws.
        /// </summary>
        static Text Label(string path) => GameObject.Find(path).GetComponent<Text>();

        [Fact]
        public void ArabicShapesAndEnlargesTranslatedLabelsAndEnglishRestoresThem()
        {
            var run = new GameRun();
            var shown = run.Play("wait 3", "click OnSettingsClick", "wait 1", "click OnLanguageClick 1", "show");
            var title = Label("Main/Canvas/Screens/SettingsScreen(Clone)/Title");
            Assert.Contains("SettingsScreen(Clone)/Title: تادادعإلا", shown);
            // Arabic text is drawn at font size 21. After the second run's two language clicks,
            // the title reads "Settings" at size 14.
            Assert.Equal(21, title.fontSize);
            run.Play("wait 3", "click OnSettingsClick", "wait 1", "click OnLanguageClick 1", "click OnLanguageClick 1");
            title = Label("Main/Canvas/Screens/SettingsScreen(Clone)/Title");
            Assert.Equal("Settings", title.text);
            Assert.Equal(14, title.fontSize);
        }

        [Fact]
        public void LevelTestSceneStartsALevelWithTestDataAndTypedRRetries()
        {
            var shown = new GameRun { Mode = "level-test" }.Play("wait 3", "show", "type r", "wait 1", "show");
            Assert.Contains("screen: HudScreen", shown);
            Assert.Contains("CoinLabel: 2000", shown);
            // The on-screen log shows each Retry the level dispatches as a log message.
            Assert.Contains("MobileLog: Retry.\nRetry.", shown.Replace("\r", ""));
        }

        [Fact]
        public void MarkersDrawTheirGizmos()
        {
            var shown = new GameRun { Mode = "level-test" }.Play("wait 3", "gizmos");
            Assert.Contains("FinishPoint:\n  DrawWireCube (100, 0, 0)", shown.Replace("\r", ""));
            Assert.Contains("Ramp:\n  DrawWireSphere", shown.Replace("\r", ""));
        }

        [Fact]
        public void ScreenTestSceneShowsTheGarageWithTestData()
        {
            var shown = new GameRun { Mode = "screen-test" }.Play("wait 2", "show");
            Assert.Contains("CarName: JEEP", shown);
            Assert.Contains("Coin: 2000", shown);
        }

        [Fact]
        public void WarningsReachTheOnScreenLog()
        {
            new GameRun().Play("wait 3");
            Debug.LogWarning("low fuel");
            Debug.Log("plain");
            // Debug.Log text is left out of MobileLog; only the warning and its newline reach it.
            Assert.Equal("low fuel\n", Label("Main/MobileLog").text);
        }
    }
}
