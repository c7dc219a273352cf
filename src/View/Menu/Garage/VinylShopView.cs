/*
 * Event view for the vinyl shop, injected into VinylShopMediator as its view.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using JetBrains.Annotations;

using Assets.Scripts.Enum;

namespace Assets.Scripts.View.Menu.Garage
{
    public class VinylShopView : EventView
    {

        [UsedImplicitly]
        private void Update()
        {
        }
    }
}
