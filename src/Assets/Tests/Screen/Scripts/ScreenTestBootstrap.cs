/*
 * On Unity's Awake, creates a ScreenTestContext for this view, which maps the screen-test
 * bindings.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Tests.Screen.Scripts
{
	public class ScreenTestBootstrap : strange.extensions.context.impl.ContextView
	{
		[UsedImplicitly]
		private void Awake()
		{
			context = new ScreenTestContext(this);
		}
	}

}
