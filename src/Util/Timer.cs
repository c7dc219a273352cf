using System;
using UnityEngine;

namespace Assets.Scripts.Util
{
    /// <summary>
    /// Counts game time while running and calls OnTimerTick on every whole second, until
    /// TotalTime seconds have passed.
    /// </summary>
    public class Timer : MonoBehaviour
    {
        public int TotalTime;
        public Action OnTimerTick;

        private bool _running;

        public float TimeElapsed { get; private set; }

        public void ResetTime()
        {
            TimeElapsed = 0f;
        }

        public void PauseTime()
        {
            _running = false;
        }

        public void ResumeTime()
        {
            _running = true;
        }

        private void Update()
        {
            if (!_running || TimeElapsed >= TotalTime) return;
            var second = (int)TimeElapsed;
            TimeElapsed = Mathf.Min(TimeElapsed + Time.deltaTime, TotalTime);
            if ((int)TimeElapsed != second && OnTimerTick != null)
            {
                OnTimerTick();
            }
        }
    }
}
