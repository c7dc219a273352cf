/*
 * Plain data for one achievement: its identifier, description and level, step progress as current
 * out of total, and its reward.
 */
namespace Assets.Scripts.Service.Achievements
{
    public class AcvievementVo
    {
        #region Properties

        public string Id;

        public string Description;

        public short Level;

        public int CurrentSteps;

        public int TotalSteps;

        public RewardVo Reward;

        #endregion

        #region Construct

        #endregion
    }
}
