/*
 * Definition of one level: id, bundle and environment names, two time values, and coin counts for
 * success, collectables and a perfect run.
 */
namespace Assets.Scripts.Model.Vo {

    public class LevelVo 
    {
        public LevelVo()
        {
            
        }

        public int Id
        {
            get;
            set;
        }

        public string Bundle
        {
            get;
            set;
        }

        public string Enviroment 
        {
            get;
            set;
        }

        public float GoodTime
        {
            get;
            set;
        }

        public float BestTime
        {
            get;
            set;
        }

        public int SuccessCoinCount
        {
            get;
            set;
        }

        public int CollectableCoinCount
        {
            get;
            set;
        }

        public int PerfectBonusCoinCount
        {
            get;
            set;
        }

        public override string ToString()
        {
            // For example, Id 3, Bundle "city", GoodTime 40 and BestTime 30 give "3 -ncity -s2 40
            // -s3 30"; there is no space after "-n".
            return Id + " -n" + Bundle + " -s2 " + GoodTime + " -s3 " + BestTime;
        }
    }
}
