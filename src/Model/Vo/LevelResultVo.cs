/*
 * A serializable record of one finished level: its 1-based index, stars, elapsed time and coin
 * totals. PlayerModel keeps one record per level.
 */
using System;

namespace Assets.Scripts.Model.Vo
{
    [Serializable]
    public class LevelResultVo
    {
        public LevelResultVo()
        {

        }

        /// <summary>
        /// 1-based, so PlayerModel stores level n at Results[n - 1].
        /// </summary>
        public int Index
        {
            get;
            set;
        }

        public int StarCount
        {
            get;
            set;
        }

        /// <summary>
        /// PlayerModel.AddResult keeps the result with the smaller elapsed time.
        /// </summary>
        public float ElapsedTime
        {
            get;
            set;
        }

        public int CollectedCoin
        {
            get;
            set;
        }

        public int TotalCoin
        {
            get;
            set;
        }

        public int RewardedCoin
        {
            get;
            set;
        }

        public int BonusCoin
        {
            get;
            set;
        }
    }
}
