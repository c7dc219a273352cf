/*
 * Declares one run's state as read-write properties: play state and fail cause, the clock and its
 * scale, and the last checkpoint with its time, price and road piece index.
 */
using Assets.Scripts.Enum;
using Assets.Scripts.Model.Vo;
using UnityEngine;

namespace Assets.Scripts.Model
{
    /// <summary>
    /// State of the run being played.
    /// </summary>
    public interface IGameModel
    {
        GameState State { get; set; }
        FailType FailType { get; set; }
        LevelResultVo LastResult { get; set; }
        float CurrentTime { get; set; }
        float CurrentTimeScale { get; set; }
        Transform LastCheckPoint { get; set; }
        float CheckPointTime { get; set; }
        int CheckPointPrice { get; set; }
        int LastRoadPieceIndex { get; set; }
    }
}
