using System.Collections.Generic;
using Assets.Scripts.Model.Vo;
using Assets.Scripts.View.Entity;

namespace Assets.Scripts.Model
{
    /// <summary>
    /// Level definitions and the level being played; CurrentLevelIndex starts at 1.
    /// </summary>
    public interface ILevelModel
    {
        List<LevelVo> LevelList { get; }
        int CurrentLevelIndex { get; set; }
        LevelVo CurrentLevel { get; }
        LevelView LevelView { get; set; }
        bool UnlockLevel { get; set; }
        void LoadData(string name);
    }
}
