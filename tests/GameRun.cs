using System;
using System.IO;
using Example;

namespace Game.Tests
{
    /// <summary>
    /// Starts the game through the host as `dotnet run --project example` does, with its own
    /// PlayerPrefs file, and returns what the input lines printed.
    /// </summary>
    public sealed class GameRun
    {
        public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

        /// <summary>"" for the game, "level-test" or "screen-test" for the test scenes.</summary>
        public string Mode = "";

        public string Play(params string[] lines)
        {
            Environment.SetEnvironmentVariable("PLAYER_PREFS_FILE", PrefsFile);
            var output = new StringWriter();
            Host.Start(Mode);
            foreach (var line in lines) Host.Run(line, output);
            return output.ToString();
        }
    }
}
