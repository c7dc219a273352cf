/*
 * Load takes a board type, Global being its only value, and List then holds LeaderboardVo rows:
 * public fields for index, username, points and country, with no behaviour.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Service.Leaderboard
{
    /// <summary>
    /// Leaderboard rows; DataReady follows Load.
    /// </summary>
    public interface ILeaderboardService
    {
        List<LeaderboardVo> List { get; }
        void Load(LeaderboardType type);
    }

    public class LeaderboardVo
    {
        public int Index;
        public string Username;
        public int Point;
        public string Country;
    }

    public enum LeaderboardType
    {
        Global
    }

    public enum LeaderBoardEvent
    {
        DataReady
    }
}
