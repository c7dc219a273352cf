/*
 * Keeps the player's progress: level results, owned vehicle states keyed by id, coin balance,
 * selected car, settings and fail count. It reports changes through the injected event dispatcher.
 * Every coin change goes through the Coin setter, which raises CoinChanged. The cash methods build
 * on that setter and add a CashOut sound where they spend. BurnFuel and ClearFuel change a stored
 * VehicleStateVo and raise VehicleStateChanged, and BurnFuel also raises Failed when the tank runs
 * dry. Reset runs after injection and gives new collections and default settings. The dispatcher
 * and tracking service are excluded from serialization, so serialized state holds only player
 * data.
 */
namespace Assets.Scripts.Model 
{
    using System;
    using System.Collections.Generic;
    using Assets.Scripts.Enum;
    using Assets.Scripts.Event;
    using Assets.Scripts.Model.Vo;
    using Assets.Scripts.Service;
    using strange.extensions.dispatcher.eventdispatcher.api;
    using strange.extensions.context.api;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract]
    public class PlayerModel : IPlayerModel 
    {
        /// <summary>
        /// Marked NonSerialized so only player data is serialized; the value comes from injection.
        /// </summary>
        [NonSerialized]
        IEventDispatcher _dispatcher;

        /// <summary>
        /// The context dispatcher is injected here. The Coin setter, CashOut, CashOutWithDebt,
        /// BurnFuel and ClearFuel all dispatch through it, so they need it set.
        /// </summary>
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher
        {
            get
            {
                return _dispatcher;
            }

            set
            {
                _dispatcher = value;
            }
        }

        /// <summary>
        /// Level results in level order; AddResult decides where each one goes.
        /// </summary>
        List<LevelResultVo> _results;
        public List<LevelResultVo> Results
        {
            set
            {
                _results = value;
            }
            get
            {
                return _results;
            }
        }

        /// <summary>
        /// Owned vehicle states keyed by VehicleStateVo.Id.
        /// </summary>
        Dictionary<int, VehicleStateVo> _vehicleMap;
        public Dictionary<int, VehicleStateVo> VehicleMap
        {
            get
            {
                return _vehicleMap;
            }
            set
            {
                _vehicleMap = value;
            }
        }

        int _lastLevelIndex;
        public int LastLevelIndex
        {
            set
            {
                _lastLevelIndex = value;
            }

            get
            {
                return _lastLevelIndex;
            }
        }

        int _selectedCarId;
        public int SelectedCarId
        {
            set
            {
                _selectedCarId = value;
            }

            get
            {
                return _selectedCarId;
            }
        }

        SettingsVo _settings;
        public SettingsVo Settings
        {
            get
            {
                return _settings;
            }
            set
            {
                _settings = value;
            }
        }

        int _failCount;
        public int FailCount
        {
            get
            {
                return _failCount;
            }
            set
            {
                _failCount = value;
            }
        }

        int _coin;

        [NonSerialized]
        ITrackingService _trackingService;

        [Inject]
        public ITrackingService trackingService
        {
            get
            {
                return _trackingService;
            }

            set
            {
                _trackingService = value;
            }
        }

        public int Coin
        {
            set
            {
                // Equal values return early, so no CoinChanged is raised; for example, Reset on a
                // fresh model sets Coin from 0 to 0 and dispatches nothing.
                if (_coin == value) return;

                _coin = value;
                dispatcher.Dispatch(GameEvent.CoinChanged, _coin);
            }
            get
            {
                return _coin;
            }
        }

        /// <summary>
        /// True while fewer vehicles are owned than exist; for example, 2 owned of 3 gives true,
        /// and 3 of 3 gives false.
        /// </summary>
        public bool PurchaseAvailable(int totalVehicleCount)
        {
            return VehicleMap.Count < totalVehicleCount;
        }

        public bool HasCash(int amount)
        {
            return (Coin >= amount);
        }
            
        /// <summary>
        /// Spends only when the balance covers the amount. With Coin 100 and amount 80, Coin
        /// becomes 20, CoinChanged and then PlayAudio are dispatched, and true is returned. With
        /// Coin 50 and amount 80, nothing changes and false is returned.
        /// </summary>
        public bool CashOut(int amount)
        {
            if (Coin >= amount) 
            {
                Coin -= amount;
                dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.CashOut);
                return true;
            } 
            else 
            {
                return false;
            }
        }

        /// <summary>
        /// Spends without a balance check, so the balance can drop below zero; for example, 30
        /// minus 50 leaves Coin at -20.
        /// </summary>
        public void CashOutWithDebt(int amount)
        {
            Coin -= amount;
            dispatcher.Dispatch(GameEvent.PlayAudio, AudioClipType.CashOut);
        }

        /// <summary>
        /// Adds through the Coin setter and returns true on every call.
        /// </summary>
        public bool CashIn(int amount)
        {
            Coin += amount;
            return true;
        }

        public void AddVehicle(VehicleStateVo status)
        {
            // Dictionary.Add throws ArgumentException when a state with the same Id is already
            // stored.
            VehicleMap.Add(status.Id, status);
        }

        public VehicleStateVo GetVehicleById(int id)
        {
            // Gives null for an id that is not owned.
            return VehicleMap.ContainsKey(id) ? VehicleMap[id] : null;
        }

        public void ClearVehicles()
        {
            VehicleMap.Clear();
        }

        /// <summary>
        /// PostConstruct runs after injection, so the dispatcher is already set if Reset's Coin
        /// assignment dispatches.
        /// </summary>
        [PostConstruct]
        public void OnPostConstruct()
        {
            Reset();
        }

        /// <summary>
        /// Replaces the collections instead of clearing them, puts the selection back to car 1, and
        /// rebuilds settings from defaults.
        /// </summary>
        public void Reset()
        {
            Results = new List<LevelResultVo>();
            VehicleMap = new Dictionary<int, VehicleStateVo>();
            LastLevelIndex = 0;
            Coin = 0;
            SelectedCarId = 1;


            var culture = SmartLocalization.LanguageManager.Instance.GetDeviceCultureIfSupported();
            // When no supported device culture is returned, the language stays "en-US".
            var lang = "en-US";
            if(culture != null)
            {
                lang = culture.languageCode;
            }

            Settings = new SettingsVo 
            {
                ControllerType = ControlType.A,
                Language = lang,
                Volume = 1f,
                ShowRateUs = true,
                CameraMode = CameraMode.Follow,
            };
        }

        /// <summary>
        /// Results[i] holds level i+1 (Index is 1-based), so results must arrive in index order; a
        /// result whose index is beyond the next free slot is appended at the wrong position.
        /// </summary>
        public void AddResult(LevelResultVo newResult) 
        {
            // A stored slot exists for this index. With three stored results, index 2 is compared
            // against Results[1] and index 4 is appended as Results[3]. An Index of 0 or less
            // indexes below zero and throws.
            if(Results.Count >= newResult.Index)
            {
                // A stored result is replaced only when the new elapsed time is smaller (faster).
                if(Results[newResult.Index - 1].ElapsedTime > newResult.ElapsedTime)
                {
                    Results[newResult.Index - 1] = newResult;
                }
            }
            else
            {
                Results.Add(newResult);
            }
        }

        /// <summary>
        /// Takes one percent per call, and raises VehicleStateChanged on every call before checking
        /// for empty. At 1 percent the call leaves 0, then dispatches VehicleStateChanged and
        /// Failed. At 0 the setter clamps -1 back to 0 and Failed is raised again. An unknown id
        /// makes vehicle null, so the decrement throws.
        /// </summary>
        public void BurnFuel(int id)
        {
            var vehicle = GetVehicleById(id);
            vehicle.FuelPercent--;
            dispatcher.Dispatch(GameEvent.VehicleStateChanged);

            if(vehicle.FuelPercent <= 0)
            {
                vehicle.FuelPercent = 0;
                dispatcher.Dispatch(GameEvent.Failed, FailType.Fuel);
            }
        }

        /// <summary>
        /// Empties the tank without raising Failed; the FuelPercent setter also sets FuelPrice to
        /// the full refill price.
        /// </summary>
        public void ClearFuel(int id)
        {
            var vehicle = GetVehicleById(id);
            vehicle.FuelPercent = 0;
            dispatcher.Dispatch(GameEvent.VehicleStateChanged);
        }            
    }
}
