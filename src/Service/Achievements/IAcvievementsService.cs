using System.Collections.Generic;

namespace Assets.Scripts.Service.Achievements
{
    /// <summary>
    /// Achievement progress; DataReady follows Load.
    /// </summary>
    public interface IAcvievementsService
    {
        List<AcvievementVo> List { get; }
        void Load();
    }

    public enum AcvievementsEvent
    {
        DataReady
    }
}
