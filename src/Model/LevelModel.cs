using System.Collections.Generic;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.View.Entity;

namespace Assets.Scripts.Model
{
    /// <summary>
    /// Level definitions read from Resources/Data and the level being played.
    /// </summary>
    public class LevelModel : ILevelModel
    {
        public LevelModel()
        {
            LevelList = new List<LevelVo>();
            CurrentLevelIndex = 1;
        }

        public List<LevelVo> LevelList { get; private set; }

        public int CurrentLevelIndex { get; set; }

        /// <summary>
        /// CurrentLevelIndex starts at 1, so level 1 is the first entry of the list.
        /// </summary>
        public LevelVo CurrentLevel
        {
            get { return LevelList[CurrentLevelIndex - 1]; }
        }

        public LevelView LevelView { get; set; }

        public bool UnlockLevel { get; set; }

        public void LoadData(string name)
        {
            LevelList.Clear();
            LevelList.AddRange(XmlData.Load<LevelVo>(name, "Level"));
        }
    }
}
