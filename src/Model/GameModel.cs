using Assets.Scripts.Enum;
using Assets.Scripts.Model.Vo;
using UnityEngine;

namespace Assets.Scripts.Model
{
    /// <summary>
    /// State of the run being played; RetryCommand starts each run with a new LastResult.
    /// </summary>
    public class GameModel : IGameModel
    {
        public GameState State { get; set; }
        public FailType FailType { get; set; }
        public LevelResultVo LastResult { get; set; }
        public float CurrentTime { get; set; }
        public float CurrentTimeScale { get; set; }
        public Transform LastCheckPoint { get; set; }
        public float CheckPointTime { get; set; }
        public int CheckPointPrice { get; set; }
        public int LastRoadPieceIndex { get; set; }
    }
}
