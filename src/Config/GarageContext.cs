using Assets.Scripts.View.Entity;
using strange.extensions.context.impl;
using UnityEngine;

namespace Assets.Scripts.Config
{
    /// <summary>
    /// Context of the garage scene: mediates its Garage.
    /// </summary>
    public class GarageContext : MVCSContext
    {
        public GarageContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            base.mapBindings();
            mediationBinder.Bind<Garage>().To<GarageMediator>();
        }
    }
}
