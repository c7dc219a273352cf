namespace Assets.Scripts.View.Entity
{
    using System.Linq;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    /// <summary>
    /// Only the exact strings Red and White have an effect; any other color is ignored.
    /// </summary>
    public class CarLights : EventView
    {
        internal const string Red = "Red";
        internal const string White = "White";

        public LensFlare[] WhiteLights;
        public LensFlare[] RedLights;

        public void Switch(string color, bool on)
        {
            if (color == Red)
            {
                var redLightList = RedLights.ToList();

                foreach (var redLight in redLightList)
                {
                    redLight.enabled = on;
                }
            }
            else if (color == White)
            {
                var whiteLightList = WhiteLights.ToList();

                foreach (var whiteLight in whiteLightList)
                {
                    whiteLight.enabled = on;
                }
            }
        }
    }
}
