/*
 * Sets up dependency injection for screen tests. It gives one shared instance for each model and
 * service interface, a mediator for each screen, panel and control view type, and a command bound
 * to context start. The MVCSContext base calls mapBindings during startup, so these mappings exist
 * before views register and before START dispatches SetTestDataCommand.
 */
using Assets.Scripts.Core.Testing;
using Assets.Scripts.Model;
using Assets.Scripts.Service;
using Assets.Scripts.View.Base;
using Assets.Scripts.View.End;
using Assets.Scripts.View.Game;
using Assets.Scripts.View.Game.Control;
using Assets.Scripts.View.Manager;
using Assets.Scripts.View.Menu;
using Assets.Scripts.View.Panel;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Tests.Screen.Scripts
{
	public class ScreenTestContext : MVCSContext
	{
		public ScreenTestContext(MonoBehaviour view) : base(view)
		{
		}

		/// <summary>
		/// Lets callers pass ContextStartupFlags to change how the base context starts.
		/// </summary>
		public ScreenTestContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
		{
		}

		protected override void mapBindings()
		{
			// Base mappings go first, so this override only adds to them.
			base.mapBindings();

			// models
			injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton();
			// ToSingleton makes every class that injects IPlayerModel share one PlayerModel, so
			// state one writes is seen by the others.
			injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton();
			injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton();
			injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton();
			injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton();
			injectionBinder.Bind<ISceneModel>().To<SceneModel>().ToSingleton();

			// services
			injectionBinder.Bind<ITrackingService>().To<TestTrackingService>().ToSingleton();
			// Services are singletons too, so injecting IAdService always yields the same
			// TestAdService.
			injectionBinder.Bind<IAdService>().To<TestAdService>().ToSingleton();

			// Bind to Screen
			mediationBinder.Bind<ScreenManager>().To<ScreenManagerMediator>();
			// A mediator is created and attached when a view of the bound type registers with this
			// context.
			mediationBinder.Bind<GarageScreenView>().To<GarageScreenMediator>();
			mediationBinder.Bind<RateUsPanelView>().To<RateUsPanelMediator>();
			mediationBinder.Bind<PauseScreenView>().To<PauseScreenMediator>();
			mediationBinder.Bind<LoadingScreenView>().To<LoadingScreenMediator>();
			mediationBinder.Bind<SuccessScreenView>().To<SuccessScreenMediator>();
			mediationBinder.Bind<FailScreenView>().To<FailScreenMediator>();
			mediationBinder.Bind<SettingsScreenView>().To<SettingsScreenMediator>();
			// Each LevelButtonView instance gets its own LevelButtonMediator, so several buttons
			// are mediated separately.
			mediationBinder.Bind<LevelButtonView>().To<LevelButtonMediator>();
			mediationBinder.Bind<LevelScreenView>().To<LevelScreenMediator>();
			mediationBinder.Bind<UpgradeScreenView>().To<UpgradeScreenMediator>();
			mediationBinder.Bind<UpgradeItemView>().To<UpgradeItemMediator>();
			mediationBinder.Bind<HudScreenView>().To<HudScreenMediator>();
			mediationBinder.Bind<BrakeView>().To<BrakeMediator>();
			mediationBinder.Bind<SteerView>().To<SteerMediator>();
			mediationBinder.Bind<ThrottleView>().To<ThrottleMediator>();

			// InParallel lets any other commands bound to START run without waiting on
			// SetTestDataCommand.
			commandBinder.Bind(ContextEvent.START).InParallel().To<SetTestDataCommand>();

		}
	}
}
