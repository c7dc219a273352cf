using Assets.Scripts.Core.Util;
using UnityEngine;

namespace Assets.Scripts.Model.Reward
{
    /// <summary>
    /// Daily reward: the definitions come from Resources/Data/RewardData, the player's progress is
    /// kept in PlayerPrefs. A reward is ready once a day has passed since the last session counted.
    /// </summary>
    public class RewardModel : IRewardModel
    {
        const string UserDataKey = "RewardUserData";
        const int Day = 24 * 60 * 60;

        public RewardData Data { get; private set; }

        public RewardUserData UserData { get; private set; }

        public void LoadData()
        {
            var list = XmlData.Load<RewardData>("RewardData", "RewardData");
            Data = list.Count > 0 ? list[0] : new RewardData();
            UserData = new RewardUserData { LastSessionTime = TimeUtils.GetTime(), SuccessiveSessionCount = 1 };
            if (PlayerPrefs.HasKey(UserDataKey))
            {
                var parts = PlayerPrefs.GetString(UserDataKey).Split(',');
                UserData.LastSessionTime = int.Parse(parts[0]);
                UserData.SuccessiveSessionCount = int.Parse(parts[1]);
            }
            else
            {
                PlayerPrefs.SetString(UserDataKey, UserData.LastSessionTime + "," + UserData.SuccessiveSessionCount);
            }
        }

        /// <summary>
        /// Seconds until the next reward; zero when it is ready.
        /// </summary>
        public int RemainingTime
        {
            get { return Mathf.Max(0, UserData.LastSessionTime + Day - TimeUtils.GetTime()); }
        }

        public bool IsReady
        {
            get { return RemainingTime == 0; }
        }
    }
}
