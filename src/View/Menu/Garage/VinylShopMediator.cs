/*
 * Mediator for VinylShopView. Unity's OnEnable and OnDisable call OnRegister and OnRemove, so
 * registration follows the object's active state; both methods return early when the object is
 * inactive and register no listeners.
 */
using strange.extensions.mediation.impl;
using JetBrains.Annotations;

using Assets.Scripts.Enum;

namespace Assets.Scripts.View.Menu.Garage
{
    public class VinylShopMediator : EventMediator
    {
        [Inject]
        public VinylShopView view { get; set; }

        public override void OnRegister()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
        }

        [UsedImplicitly]
        private void OnEnable()
        {
            OnRegister();
        }

        [UsedImplicitly]
        private void OnDisable()
        {
            OnRemove();
        }

        public override void OnRemove()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
        }
    }
}
