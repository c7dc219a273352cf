/*
 * Event view for the rim shop, with an Update that does nothing.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.View.Menu.Garage
{
	public class RimShopView : EventView
	{
		[UsedImplicitly]
		private void Update()
		{
		
		}
	}
}
