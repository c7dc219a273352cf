/*
 * Serializable reward table: a general list of rewards plus one reward each for the like, follow
 * and download actions.
 */
using System.Collections.Generic;
using Assets.Scripts.Service;

namespace Assets.Scripts.Model.Reward
{
    [System.Serializable]
    public class RewardData
    {
        #region Properties

        public List<RewardVo> List { get; set; }

        public RewardVo LikeReward { get; set; }

        public RewardVo FollowReward { get; set; }

        public RewardVo DownloadReward { get; set; }

        #endregion
    }
}
