/*
 * Manages one interstitial ad adapter and one rewarded ad adapter. Init listens for
 * connection-status events and creates both adapters from the zone ids, so those ids must be set
 * before Init runs. The adapters are initialized with their durations only once the status event
 * reports Reachable. The show methods refuse when the connection is not reachable, then show right
 * away, after a timer, or every Nth call. After an ad, CheckClosedThreadSafely waits for Close,
 * then reloads both adapters and dispatches AdClosed.
 */
using Assets.Scripts.Service.Ad.Adapters;
using Assets.Scripts.Event;
using Assets.Scripts.Service.Ad.Interfaces;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.Service.Tracking;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using System;
using System.Collections;
namespace Assets.Scripts.Service.Ad {
	public class AdService : IAdService, IAdServiceInternal
	{
		private bool _debugMode;
		private bool _closed;

		private IAdAdapter _interstitial;
		private IAdAdapter _rewarded;

		[Inject(ContextKeys.CONTEXT_VIEW)]
		public GameObject contextView { get; set; }

		[Inject(ContextKeys.CONTEXT_DISPATCHER)]
		public IEventDispatcher dispatcher { get; set; }

		public IEventDispatcher Dispatcher { get { return dispatcher; } }	

		[Inject]
		public ITrackingService trackingService { get; set; }

		public ITrackingService TrackingService { get { return trackingService; } }

		[Inject]
		public INetConnectionService netConnectionService { get; set; }




		public bool DebugMode             { get { 
				return _debugMode; 
			}
		}

		//AdSettings

		public int InterstitialCount      { get; set; }

		public int RewardedCount          { get; set; }

		public int InterstitialDuration   { get; set; }

		public int RewardedDuration       { get; set; }

		public string RewardedZoneId      { get; set; }

		public string InterstitialZoneId  { get; set; }

		public int CurrentRewardAmount    { get; set; }

		public int RewardAmount           { get; set; }

		public IAdAdapter Interstitial { get { return _interstitial; } }

		public IAdAdapter Rewarded { get { return _rewarded; } }


		public int GetTime()
		{
		    // Returns whole seconds since the Unix epoch in UTC, with the fraction cut off by the
		    // int cast.
		    DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		    TimeSpan ts = DateTime.UtcNow - epoch;
		 
		    return (int)ts.TotalSeconds;
		}

		public void Init()
		{
			_debugMode = false;	
			if (_debugMode)
				Debug.LogWarning("Initializing Ad Service...");
			dispatcher.AddListener(NetConnectionEvent.StatusChanged, OnInternetStatusChanged);
			_interstitial = new AdMobInterstitial 
			{
				ZoneId = InterstitialZoneId
			};
			_rewarded = new UnityRewarded 
			{
				ZoneId = RewardedZoneId
			};
		}
			
		/// <summary>
		/// Does nothing unless the status is Reachable, so each later change to Reachable runs Init
		/// on both adapters again.
		/// </summary>
		void OnInternetStatusChanged()
		{
			if (netConnectionService.Status != NetConnectionStatus.Reachable)
				return;			
			if (_debugMode)
				Debug.LogWarning("Initializing Ad Adapters...");
			_interstitial.Init (this, InterstitialDuration);
			_rewarded.Init (this, RewardedDuration);
		}
			
		public void CheckClosedThreadSafely()
		{
			// Runs the wait as a coroutine on the context view's ContextView component, so it is
			// checked each frame in Unity's main loop.
			contextView.GetComponent<ContextView>().StartCoroutine(OnCheckIsClosed());
		}

		IEnumerator OnCheckIsClosed()
		{			
		    while (!_closed) {
		        yield return null;
		    }
			// Clears the flag so the next check waits for a new Close call.
			_closed = false;
			_interstitial.Load();
			_rewarded.Load();
			Dispatcher.Dispatch(AdEvent.AdClosed);
		}

		public void Close()
		{
			_closed = true;
		}

		public bool HasConnection
		{
			get { return netConnectionService.Available; }
		}

		public void TestConnection()
		{
			netConnectionService.Check();
		}

		public bool ShowRewardBasedVideo()
		{
			return ShowRewardBasedVideo(AdShowType.Now);
		}

		public bool ShowRewardBasedVideo(AdShowType type)
		{
			if (netConnectionService.Status != NetConnectionStatus.Reachable)
			{
				if (_debugMode)
					Debug.LogWarning("No connections are available.");
				return false;
			}
			// Resets the reward amount before any show attempt.
			CurrentRewardAmount = 0;
			switch (type)
			{
				case AdShowType.Now :
					return _rewarded.Show(false);					
				case AdShowType.Timer :
					if (_rewarded.IsTimeUp)
						return _rewarded.Show(true);
					break;
				// Each call adds one to the adapter's Count, and this method never resets it. With
				// RewardedCount 3, calls one and two return false. The third shows and returns
				// true whatever Show returns.
				case AdShowType.Counter :
					_rewarded.Count++;
					if (_rewarded.Count < RewardedCount)
						break;
					_rewarded.Show(true);
					return true;					
			}		
			return false;
		}

		public bool ShowInterstitial (AdShowType type)
		{
			if (netConnectionService.Status != NetConnectionStatus.Reachable)
			{
				if (_debugMode)
					Debug.LogWarning("No connections are available.");
				return false;
			}
			CurrentRewardAmount = 0;
			switch (type)
			{
				case AdShowType.Now :
					return _interstitial.Show(true);
				// When the timer is up, this shows the ad and falls through to return true,
				// ignoring Show's result.
				case AdShowType.Timer :
                    Debug.LogWarning("Ad service timer.");
					if (_interstitial.IsTimeUp)
						_interstitial.Show(true);
					else
						return false;
					break;
				case AdShowType.Counter :
					_interstitial.Count++;
					// This works like the rewarded counter but is checked against
					// InterstitialCount.
					if (_interstitial.Count < InterstitialCount)
						return false;
					_interstitial.Show(true);
					return true;					
			}		
			return true;
		}
	}
}
