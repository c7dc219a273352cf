/*
 * Serializable reward, given as a type string and an amount.
 */
namespace Assets.Scripts.Service
{
    [System.Serializable]
    public class RewardVo
    {
        #region Properties

        public string Type { get; set; }

        public int Amount { get; set; }

        #endregion
    }
}
