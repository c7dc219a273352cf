/*
 * Serializable per-user reward state: the last session time, a successive-session count, and one
 * flag each for the like, follow and download rewards.
 */
namespace Assets.Scripts.Model.Reward
{
    [System.Serializable]
    public class RewardUserData
    {
        #region Properties

        public int LastSessionTime { get; set; }

        public int SuccessiveSessionCount { get; set; }

        public bool LikeRewardState { get; set; }

        public bool FollowRewardState { get; set; }

        public bool DownloadRewardState { get; set; }

        #endregion
    }
}
