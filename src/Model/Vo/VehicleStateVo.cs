/*
 * A serializable per-vehicle player state: the fuel level with the refill price derived from it,
 * the paint colour, and an upgrade level for each type. The id constructor starts with a full tank
 * and level 0 for Brakes, Engine and Tires. The parameterless constructor leaves Updrages null and
 * both fuel and price at 0 without calling the setter, so Upgradable needs Updrages assigned
 * first.
 */
namespace Assets.Scripts.Model.Vo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Scripts.Config;
    using Assets.Scripts.Enum;
    using UnityEngine;

    [Serializable]
    public class VehicleStateVo
    {
        int _fuelPercent;

        public VehicleStateVo()
        {
            
        }

        public VehicleStateVo(int id)
        {
            // Going through the setter sets FuelPrice to 0, since a full tank costs nothing to
            // refill.
            FuelPercent = 100;
            Id = id;
            Updrages = new Dictionary<UpgradeType, int>
            {
                {UpgradeType.Brakes, 0},
                {UpgradeType.Engine, 0},
                {UpgradeType.Tires, 0}
            };
        }

        /// <summary>
        /// Settable only inside this class, so here it comes from the id constructor.
        /// </summary>
        public int Id
        {
            get;
            private set;
        }

        public int FuelPercent
        {
            get 
            {
                return _fuelPercent;
            }

            set 
            {
                // Out-of-range values are clamped to 0..100 and priced as a full tank (nothing to
                // pay) or an empty one (the full fuel price), as the in-range formula prices them.
                if (value > 100) 
                {
                    FuelPrice = 0;
                    _fuelPercent = 100;
                } 
                else if(value < 0) 
                {
                    FuelPrice = (int)GameConfig.FuelPrice;
                    _fuelPercent = 0;
                } 
                else 
                {
                    // The price grows with the missing fuel; if GameConfig.FuelPrice were 200, 60
                    // percent fuel would give 200 / 100 * 40 = 80.
                    FuelPrice = (int)(GameConfig.FuelPrice / 100 * (100 - value));
                    _fuelPercent = value;
                }
            }
        }

        public int FuelPrice
        {
            get;
            private set;
        }

        public bool Upgradable
        {
            get
            {
                // True while any type's level is not 3; for example, Brakes 3, Engine 3 and Tires
                // 2 give true.
                return Updrages.Any(pair => pair.Value != 3);
            }
        }

        /// <summary>
        /// Paint colour, as text.
        /// </summary>
        public string Color
        {
            get;
            set;
        }

        /// <summary>
        /// Upgrade level per type; VehicleModel uses these levels as indexes into
        /// PropertyValues[0].List.
        /// </summary>
        public Dictionary<UpgradeType, int> Updrages
        {
            get;
            set;
        }
    }
}
