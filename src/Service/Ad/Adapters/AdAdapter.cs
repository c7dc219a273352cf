/*
 * Lets AdService run placements without an SDK. Init records the service time as the last show and
 * calls Load. Show raises AdOpening, tracks the zone, copies RewardAmount into CurrentRewardAmount
 * for rewarded subclasses, and then has the service run its closed check and Close.
 */
using Assets.Scripts.Event;
using Assets.Scripts.Service.Ad.Interfaces;
using UnityEngine;

namespace Assets.Scripts.Service.Ad.Adapters
{
    /// <summary>
    /// Placement without an ad network SDK (none is called by this game): an ad opens, completes
    /// at once and closes; a rewarded one sets the service's reward before it closes.
    /// </summary>
    public abstract class AdAdapter : IAdAdapter
    {
        IAdServiceInternal _service;
        int _duration;
        int _lastShowTime;

        protected abstract bool Rewarded { get; }

        public string ZoneId { get; set; }

        public int Count { get; set; }

        /// <summary>
        /// With a duration of 60 and a last show at service time 100, this turns true at 160; a
        /// duration of 0 makes it true at once.
        /// </summary>
        public bool IsTimeUp
        {
            get { return _service.GetTime() - _lastShowTime >= _duration; }
        }

        public void Init(IAdServiceInternal service, int duration)
        {
            _service = service;
            _duration = duration;
            _lastShowTime = service.GetTime();
            Load();
        }

        public void Load()
        {
            if (_service != null && _service.DebugMode)
                Debug.LogWarning(GetType().Name + " loaded: " + ZoneId);
        }

        public bool Show(bool restartTimer)
        {
            // Show before Init returns false and raises nothing.
            if (_service == null) return false;
            Debug.Log(GetType().Name + " shows " + ZoneId);
            _service.Dispatcher.Dispatch(AdEvent.AdOpening);
            _service.TrackingService.Event("Ad", GetType().Name, ZoneId);
            if (Rewarded)
            {
                _service.CurrentRewardAmount = _service.RewardAmount;
            }
            // Without restartTimer, neither the timer nor Count is reset.
            if (restartTimer)
            {
                _lastShowTime = _service.GetTime();
                Count = 0;
            }
            _service.CheckClosedThreadSafely();
            _service.Close();
            return true;
        }
    }
}
