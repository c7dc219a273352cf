/*
 * Switches a car's red and white lens flare groups: Switch enables or disables every flare in the
 * named group at once. Any other color string leaves both groups unchanged.
 */
namespace Assets.Scripts.View.Entity
{
    using strange.extensions.mediation.impl;
    using UnityEngine;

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
                foreach (var redLight in RedLights)
                {
                    redLight.enabled = on;
                }
            }
            else if (color == White)
            {
                foreach (var whiteLight in WhiteLights)
                {
                    whiteLight.enabled = on;
                }
            }
        }
    }
}
