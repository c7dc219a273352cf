namespace Assets.Scripts.Model.Reward
{
    /// <summary>
    /// Daily reward: its definitions and the player's progress towards the next one.
    /// </summary>
    public interface IRewardModel
    {
        void LoadData();
        int RemainingTime { get; }
        bool IsReady { get; }
    }
}
