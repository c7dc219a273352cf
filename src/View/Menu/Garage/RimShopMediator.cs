/*
 * Injects the rim shop view and routes enabling and disabling to OnRegister and OnRemove, though
 * neither method adds or removes any listener.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Menu.Garage
{
	public class RimShopMediator : EventMediator
	{
		[Inject]
		public RimShopView view { get; set; }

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
