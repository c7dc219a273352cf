/*
 * Sets up the app's dependency-injection context when it starts. mapBindings first bridges every
 * GameEvent, ScreenEvent and AdEvent value across contexts. It then registers models and services
 * as shared singletons and pairs each view type with its mediator. Finally it maps events to
 * commands, including the one-time startup sequence that authenticates, loads data and initialises
 * the main scene. Commands pick up the singletons through their [Inject] properties, and views get
 * their mediators when they register with the context.
 */
using System.Xml.Serialization;
using Assets.Scripts.View.Menu;
using Assets.Scripts.Service;
using System;
using Assets.Scripts.View.Base;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using Assets.Scripts.Controller.Init;
using Assets.Scripts.Model;
using Assets.Scripts.Manager;
using Assets.Scripts.Controller.Load;
using Assets.Scripts.Event;
using Assets.Scripts.Controller.Game;
using Assets.Scripts.View.Panel;
using Assets.Scripts.View.Game;
using Assets.Scripts.View.End;
using Assets.Scripts.View.Game.Control;
using UnityEngine;
using Assets.Scripts.Controller.Ad;
using Assets.Scripts.Controller.Base;
using Assets.Scripts.Model.Reward;
using Assets.Scripts.Service.Ad;
using Assets.Scripts.Service.BackEnd;
using Assets.Scripts.Service.NetConnection;
using QuitCommand = Assets.Scripts.Controller.Base.QuitCommand;

namespace Assets.Scripts.Config
{
	public class MainContext : MVCSContext
    {		
        public MainContext(MonoBehaviour view) : base(view)
        {
		}

        public MainContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags)
        {
		}

		/// <summary>
		/// Runs while the context is being built, so every binding is in place before
		/// ContextEvent.START fires and the startup sequence below begins.
		/// </summary>
		protected override void mapBindings()
		{
			// The base call creates the binders and bridge used below, so it must come before any
			// Bind call.
			base.mapBindings ();

            // Binding each enum value to the cross-context bridge lets an event dispatched in one
            // context reach listeners in other contexts. A value added to one of these enums is
            // bridged without further changes here.
            foreach (GameEvent gameEvent in System.Enum.GetValues(typeof(GameEvent)))
            {
                crossContextBridge.Bind(gameEvent);
            }

            foreach (ScreenEvent screenEvent in System.Enum.GetValues(typeof(ScreenEvent)))
            {
                crossContextBridge.Bind(screenEvent);
            }
            foreach (AdEvent adEvent in System.Enum.GetValues(typeof(AdEvent)))
            {
                crossContextBridge.Bind(adEvent);
            }

            // models
            injectionBinder.Bind<ILevelModel>().To<LevelModel>().ToSingleton().CrossContext();
            // Each model and service is a singleton marked CrossContext, so every command,
            // mediator and other context that injects the interface gets the same instance, and
            // state written by one command is seen by the next.
            injectionBinder.Bind<IPlayerModel>().To<PlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IVehicleModel>().To<VehicleModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IScreenModel>().To<ScreenModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ISceneModel>().To<SceneModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRewardModel>().To<RewardModel>().ToSingleton().CrossContext();

            // services
            injectionBinder.Bind<ITrackingService>().To<TrackingService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IAdService>().To<AdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IInHouseAdService>().To<InHouseAdService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBackEndService>().To<BackEndService>().ToSingleton().CrossContext();
            injectionBinder.Bind<INetConnectionService>().To<NetConnectionService>().ToSingleton().CrossContext();

            // mediations base
            mediationBinder.Bind<ScreenManager>().To<ScreenManagerMediator>();
            // Each mediation binding creates the paired mediator when a view of that type
            // registers with the context, giving the view access to injected models and the
            // dispatcher.
            mediationBinder.Bind<AudioManager>().To<AudioManagerMediator>();
            mediationBinder.Bind<LoadingScreenView>().To<LoadingScreenMediator>();
            mediationBinder.Bind<SettingsScreenView>().To<SettingsScreenMediator>();
            mediationBinder.Bind<ExtraSettingsScreenView>().To<ExtraSettingsScreenMediator>();
            mediationBinder.Bind<MobileLogView>().To<MobileLogMediator>();

            mediationBinder.Bind<SelectControlScreenView>().To<SelectControlScreenMediator>();

            // mediations popup
            mediationBinder.Bind<AlertPanelView>().To<AlertPanelMediator>();
            mediationBinder.Bind<ConfirmPanelView>().To<ConfirmPanelMediator>();
            mediationBinder.Bind<AdPanelView>().To<AdPanelMediator>();

            mediationBinder.Bind<GarageScreenView>().To<GarageScreenMediator>();
            
            mediationBinder.Bind<RateUsPanelView>().To<RateUsPanelMediator>();
            
            // mediations screens menu
            mediationBinder.Bind<LevelButtonView>().To<LevelButtonMediator>();
            mediationBinder.Bind<LevelScreenView>().To<LevelScreenMediator>();
            mediationBinder.Bind<UpgradeScreenView>().To<UpgradeScreenMediator>();
            mediationBinder.Bind<UpgradeItemView>().To<UpgradeItemMediator>();

            // mediations screens game
            mediationBinder.Bind<PauseScreenView>().To<PauseScreenMediator>();
            mediationBinder.Bind<SuccessScreenView>().To<SuccessScreenMediator>();
            mediationBinder.Bind<FailScreenView>().To<FailScreenMediator>();
            mediationBinder.Bind<HudScreenView>().To<HudScreenMediator>();

            mediationBinder.Bind<BrakeView>().To<BrakeMediator>();
            mediationBinder.Bind<ThrottleView>().To<ThrottleMediator>();
            mediationBinder.Bind<ReverseView>().To<ReverseMediator>();
            mediationBinder.Bind<SteerView2>().To<SteerMediator>();
            mediationBinder.Bind<AccSteerView>().To<AccSteerMediator>();


            // The startup commands run InSequence, so each starts only after the previous one
            // finishes, in the listed order: authentication, then data, level data, shaders,
            // items, then main initialisation. Once removes the binding after its first run, so
            // START runs this chain a single time.
            commandBinder
                .Bind(ContextEvent.START)
                .InSequence()
                .To<AuthCommand>()
                .To<LoadDataCommand>()
                .To<LoadLevelDataCommand>()
                .To<LoadShadersCommand>()
                .To<LoadItemsCommand>()
                .To<InitMainCommand>()
                .Once();

            // Each of these bindings creates a fresh command instance per dispatch; the event's
            // payload reaches the command as evt.data, as BuyFuelCommand uses for its optional
            // load-level flag.
            commandBinder.Bind(BackEndEvent.LoggedIn).To<LoggedInCommand>();
            commandBinder.Bind(GameEvent.LoadCar).To<LoadCarCommand>();
            commandBinder.Bind(GameEvent.LoadLevel).To<LoadLevelCommand>();
            commandBinder.Bind(GameEvent.LoadGarage).To<LoadGarageCommand>();
            commandBinder.Bind(GameEvent.SaveGame).To<SaveCommand>();

            commandBinder.Bind(GameEvent.StartLevel).To<StartLevelCommand>();
            commandBinder.Bind(GameEvent.BuyFuel).To<BuyFuelCommand>();

            commandBinder.Bind(AdEvent.ShowRewardedAd).To<ShowRewardedAdCommand>();
            commandBinder.Bind(AdEvent.AdClosed).To<AdClosedCommand>();
            // The alias at the top makes this QuitCommand the one in Controller.Base, not the
            // Controller.Game type that is also imported.
            commandBinder.Bind(GameEvent.Quit).To<QuitCommand>();

            // Set once while the bindings are mapped, so the 30 frames-per-second target applies
            // from startup on.
            Application.targetFrameRate = 30;
        }
    }
}
