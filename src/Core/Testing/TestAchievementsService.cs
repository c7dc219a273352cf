/*
 * Test achievements service with fixed data. Load fills List with a hard-coded set of achievements
 * and dispatches DataReady on the context dispatcher. Screens that show achievements can then run
 * without a real achievements source.
 */
using System.Collections.Generic;
using Assets.Scripts.Service;
using Assets.Scripts.Service.Achievements;

using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace Assets.Scripts.Core.Testing
{
    public class TestAchievementsService : IAcvievementsService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }
        /// <summary>
        /// Null until Load runs; each call to Load replaces it with a new list.
        /// </summary>
        public List<AcvievementVo> List { get; private set; }
        
        public void Load()
        {
            // Nine entries: the same three achievements repeated three times, so Ids "1", "2" and
            // "3" each occur three times. The second has 23 current steps against 5 total.
            List = new List<AcvievementVo>()
           {
               new AcvievementVo(){Id = "1", Description = "50 Bölümü Tamamla", Level = 1, CurrentSteps = 23, TotalSteps = 50, Reward = new RewardVo(){Amount = 10, Type = "Coin"}},
               new AcvievementVo(){Id = "2", Description = "5 Araba Satın Al", Level = 1, CurrentSteps = 23, TotalSteps = 5, Reward = new RewardVo(){Amount = 20, Type = "Diamond"}},
               new AcvievementVo(){Id = "3", Description = "60 Başarılı Rampa Atlayışı Yap", Level = 2, CurrentSteps = 35, TotalSteps = 60, Reward = new RewardVo(){Amount = 15, Type = "Coin"}},
               
               new AcvievementVo(){Id = "1", Description = "50 Bölümü Tamamla", Level = 1, CurrentSteps = 23, TotalSteps = 50, Reward = new RewardVo(){Amount = 10, Type = "Coin"}},
               new AcvievementVo(){Id = "2", Description = "5 Araba Satın Al", Level = 1, CurrentSteps = 23, TotalSteps = 5, Reward = new RewardVo(){Amount = 20, Type = "Diamond"}},
               new AcvievementVo(){Id = "3", Description = "60 Başarılı Rampa Atlayışı Yap", Level = 2, CurrentSteps = 35, TotalSteps = 60, Reward = new RewardVo(){Amount = 15, Type = "Coin"}},
               
               new AcvievementVo(){Id = "1", Description = "50 Bölümü Tamamla", Level = 1, CurrentSteps = 23, TotalSteps = 50, Reward = new RewardVo(){Amount = 10, Type = "Coin"}},
               new AcvievementVo(){Id = "2", Description = "5 Araba Satın Al", Level = 1, CurrentSteps = 23, TotalSteps = 5, Reward = new RewardVo(){Amount = 20, Type = "Diamond"}},
               new AcvievementVo(){Id = "3", Description = "60 Başarılı Rampa Atlayışı Yap", Level = 2, CurrentSteps = 35, TotalSteps = 60, Reward = new RewardVo(){Amount = 15, Type = "Coin"}}
           };

            // Dispatched only after List is assigned, so handlers of DataReady can read the new
            // entries.
            dispatcher.Dispatch(AcvievementsEvent.DataReady);
        }
    }
}
