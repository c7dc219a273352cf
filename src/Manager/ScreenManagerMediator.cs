/*
 * Drives screen and panel changes from ScreenEvent messages. A screen change destroys the current
 * screen and every open panel, loads the prefab at "GUI/" plus the element name from Resources,
 * parents it to the screen container, and records Current and Previous in the screen model.
 * OpenPanel adds a panel to the panel container without clearing anything. Back resolves to the
 * previous screen by dispatching a new change, and the loader events pass straight to the view.
 * OnRegister must run first, so that the panel list exists and the model holds the canvas.
 */
using System.Collections.Generic;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.NetConnection;
using Assets.Scripts.Service;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager
{
    public class ScreenManagerMediator : EventMediator
    {
        #region Properties

        [Inject] public ScreenManager view { get; set; }
        [Inject] public IScreenModel screenModel { get; set; }
        [Inject] public ITrackingService trackingService { get; set; }
        [Inject] public INetConnectionService netConnectionService { get; set; }

        /// <summary>
        /// The single live screen instance, which Clean destroys before the next one is created.
        /// </summary>
        private GameObject _currentScreen;
        /// <summary>
        /// Panels opened since the last screen change; Clean destroys all of them and empties the
        /// list.
        /// </summary>
        private List<GameObject> _panels;

        #endregion

        #region Construct

        #endregion

        #region Methods

        public override void OnRegister()
        {
            dispatcher.AddListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            dispatcher.AddListener(ScreenEvent.OpenPanel, OnOpenPanel);
            dispatcher.AddListener(ScreenEvent.ShowLoader, OnShowLoader);
            dispatcher.AddListener(ScreenEvent.HideLoader, OnHideLoader);
            _panels = new List<GameObject>();
            // Publishes this object's Canvas through the screen model.
            screenModel.Canvas = GetComponent<Canvas>();
        }

        private void OnOpenPanel(IEvent payload)
        {
            if (payload == null) return;
            var name = (GameElement) payload.data;
            CreateNewPanel(name);
        }

        private void CreateNewPanel(GameElement name)
        {
            // The enum value's name forms the path, so GameElement.PauseScreen loads
            // "GUI/PauseScreen". If no prefab exists, no panel is opened.
            var asset = Resources.Load<GameObject>("GUI/" + name);
            if (asset == null) return;
            var obj = Instantiate(asset);
            obj.transform.SetParent(view.PanelContainer, false);
            obj.transform.localScale = Vector3.one;
            _panels.Add(obj);
            trackingService.Screen("Panel: " + screenModel.PanelName);
        }

        private void OnShowLoader(IEvent payload)
        {
            view.ShowLoader();
        }

        private void OnHideLoader(IEvent payload)
        {
            view.HideLoader();
        }

        private void OnChangeScreen(IEvent payload)
        {
            if (payload == null) return;
            var name = (GameElement) payload.data;
            // A request for the screen that is already current is ignored, so that screen is not
            // rebuilt.
            if (screenModel.Current == name) return;
            ChangeScreen(ref name);
        }

        private void ChangeScreen(ref GameElement next)
        {
            // Back is rewritten to Previous through the ref parameter and sent as a fresh
            // ChangeScreen dispatch, so the same-screen check in OnChangeScreen applies to it as
            // well.
            if (next == GameElement.Back)
            {
                next = screenModel.Previous;
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, next);
                return;
            }

            // The network check runs on every change except to the continue panel, the fail screen
            // and the pause screen.
            if (next != GameElement.ContinuePanel && next != GameElement.FailScreen && next != GameElement.PauseScreen)
            {
                netConnectionService.Check();
            }

            Clean();
            CreateNewScreen(next);
        }

        private void CreateNewScreen(GameElement name)
        {
            // The level camera is off for the garage, photo and level screens and on for all
            // others.
            if (name == GameElement.GarageScreen || name == GameElement.PhotoScreen || name == GameElement.LevelScreen)
            {
                view.LevelCamera.enabled = false;
            }
            else
            {
                view.LevelCamera.enabled = true;
            }

            // matchWidthOrHeight 0.5 weighs width and height equally on the level screen; 1
            // matches height only everywhere else.
            if (name == GameElement.LevelScreen)
            {
                GetComponent<CanvasScaler>().matchWidthOrHeight = .5f;
            }
            else
            {
                GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
            }

            try
            {
                var asset = Resources.Load<GameObject>("GUI/" + name);
                if (asset == null)
                {
                    // A missing prefab rebuilds the current screen, whose instance Clean has
                    // already destroyed. Current and Previous stay unchanged. A current screen that
                    // is itself missing is not rebuilt again, so the two calls do not loop.
                    var preValue = screenModel.Current;
                    if (preValue != name) ChangeScreen(ref preValue);
                    return;
                }

                var obj = Instantiate(asset);
                obj.transform.SetParent(view.ScreenContainer, false);
                obj.transform.localScale = Vector3.one;
                _currentScreen = obj;
                // Previous is never set to the loading screen here. For example, Loading then
                // Garage then Level leaves Previous at Garage, so Back from Level returns to
                // Garage.
                if (screenModel.Current != GameElement.LoadingScreen)
                {
                    screenModel.Previous = screenModel.Current;
                }

                screenModel.Current = name;
                // The loading screen is not reported to tracking.
                if (screenModel.Current != GameElement.LoadingScreen)
                {
                    trackingService.Screen(screenModel.Current.ToString());
                }
            }
            catch (System.Exception)
            {
                // Any failure while loading or instantiating falls back to rebuilding the current
                // screen, unless that is the screen that failed.
                trackingService.Error("Screen loading error.");
                var preValue = screenModel.Current;
                if (preValue != name) ChangeScreen(ref preValue);
            }
        }

        private void Clean()
        {
            // Every screen change hides the loading indicator, even when the load that follows
            // fails.
            view.HideLoader();
            foreach (var panel in _panels)
            {
                Destroy(panel);
            }

            _panels.Clear();
            Resources.UnloadUnusedAssets();
            // _currentScreen is null until the first screen has been created.
            if (_currentScreen != null)
            {
                Destroy(_currentScreen);
            }
        }

        public override void OnRemove()
        {
            // Removes the four listeners that OnRegister added.
            dispatcher.RemoveListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            dispatcher.RemoveListener(ScreenEvent.OpenPanel, OnOpenPanel);
            dispatcher.RemoveListener(ScreenEvent.ShowLoader, OnShowLoader);
            dispatcher.RemoveListener(ScreenEvent.HideLoader, OnHideLoader);
        }

        #endregion
    }
}
