/*
 * Test leaderboard service. Load ignores the requested type, fills List with two fixed entries and
 * dispatches DataReady.
 */
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

using Assets.Scripts.Service.Leaderboard;

namespace Assets.Scripts.Core.Testing
{
    public class TestLeaderboardService : ILeaderboardService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }
        /// <summary>
        /// Null until the first Load; each Load replaces it with a new list.
        /// </summary>
        public List<LeaderboardVo> List { get; private set; }
        
        public void Load(LeaderboardType type)
        {
            List = new List<LeaderboardVo>()
            {
                new LeaderboardVo(){ Index = 1, Username = "PlayerOne", Point = 5863, Country = "en"},
                new LeaderboardVo(){ Index = 2, Username = "PlayerTwo", Point = 4458, Country = "tr"}
            };

            dispatcher.Dispatch(LeaderBoardEvent.DataReady);
        }
    }
}
