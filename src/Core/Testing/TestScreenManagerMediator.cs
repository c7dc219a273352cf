/*
 * Drives the ScreenManager view from the context dispatcher's ChangeScreen, OpenPanel, ShowLoader
 * and HideLoader events. A screen change hides the loader and destroys every open panel and the
 * current screen. It then instantiates a Resources prefab under GUI/ named after the GameElement
 * and puts it in the screen container. Panels are added to the panel container without removing
 * anything. The screen model's Current and Previous fields drive the same-screen check and the
 * Back element.
 */
using System.Collections.Generic;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Manager;
using Assets.Scripts.Model;
using Assets.Scripts.Service.Tracking;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Core.Testing
{
    public class TestScreenManagerMediator : EventMediator
    {
        [Inject] public ScreenManager view { get; set; }
        [Inject] public IScreenModel screenModel { get; set; }
        [Inject] public ITrackingService trackingService { get; set; }
        /// <summary>
        /// The screen instance created last; Clean destroys it on the next screen change.
        /// </summary>
        private GameObject _currentScreen;
        /// <summary>
        /// Panels opened since the last screen change; Clean destroys them all together and empties
        /// the list.
        /// </summary>
        private List<GameObject> _panels;

        public override void OnRegister()
        {
            this.dispatcher.AddListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            this.dispatcher.AddListener(ScreenEvent.OpenPanel, OnOpenPanel);            
            this.dispatcher.AddListener(ScreenEvent.ShowLoader, OnShowLoader);            
            this.dispatcher.AddListener(ScreenEvent.HideLoader, OnHideLoader);
            _panels = new List<GameObject>();
        }

        private void OnOpenPanel(IEvent payload)
        {
            // A null event is ignored; otherwise the data must be a GameElement or the cast
            // throws.
            if (payload == null)
                return;
            
            var name = (GameElement) payload.data;
            
            CreateNewPanel(name);
        }
        
        private void CreateNewPanel(GameElement name)
        {
            // The path is "GUI/" plus the enum name, so ConfirmPanel loads GUI/ConfirmPanel; if no
            // such prefab exists, nothing is opened or tracked.
            var panelResource = Resources.Load<GameObject>("GUI/" + name);
            if (panelResource == null)
            {
                return;
            }
            
            var newPanel = GameObject.Instantiate(panelResource);
            newPanel.transform.SetParent(view.PanelContainer, false);
            newPanel.transform.localScale = Vector3.one;
            _panels.Add(newPanel);
            
            // Tracks screenModel.PanelName, which the dispatching command sets beforehand, rather
            // than the GameElement that was loaded.
            trackingService.Screen("Panel: " + screenModel.PanelName.ToString());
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
            if (payload == null)
                return;
            
            var name = (GameElement) payload.data;
            
            // Requesting the screen already shown does nothing, so it is not rebuilt.
            if (screenModel.Current == name)
            {
                return;
            }

            Debug.Log("Changing screen to (pre> " + screenModel.Previous + "):" + name);
            
            // Back is swapped for the previous screen and dispatched again, so that screen goes
            // through the normal checks under its own name. With Previous = LevelScreen, Back
            // dispatches ChangeScreen for LevelScreen.
            if (name == GameElement.Back)
            {
                name = screenModel.Previous;
                dispatcher.Dispatch(ScreenEvent.ChangeScreen, name);
                return;
            }
            
            // Clean runs before the prefab is loaded, so a missing prefab leaves no screen shown
            // and Current unchanged.
            Clean();
            
            // Create new
            CreateNewScreen(name);
        }
        
        private void CreateNewScreen(GameElement name)
        {
            var screenResource = Resources.Load<GameObject>("GUI/" + name);
            if (screenResource == null)
            {
                return;
            }

            var newScreen = GameObject.Instantiate(screenResource);
            newScreen.transform.SetParent(view.ScreenContainer, false);
            newScreen.transform.localScale = Vector3.one;
            _currentScreen = newScreen;
            
            // LoadingScreen is never stored as Previous, so Back skips it. Going LevelScreen, then
            // LoadingScreen, then HudScreen leaves Previous at LevelScreen.
            if(screenModel.Current != GameElement.LoadingScreen) screenModel.Previous = screenModel.Current;
            screenModel.Current = name;
            // Loading screens are also left out of screen tracking.
            if(screenModel.Current != GameElement.LoadingScreen) trackingService.Screen(screenModel.Current.ToString());
        }
        
        private void Clean()
        {
            view.HideLoader();

            foreach (var panel in _panels)
            {
                Object.Destroy(panel);
            }
            _panels.Clear();

            if (_currentScreen != null)
            {
                Object.Destroy(_currentScreen);
            }
        }
        
        public override void OnRemove()
        {
            this.dispatcher.RemoveListener(ScreenEvent.ChangeScreen, OnChangeScreen);
            this.dispatcher.RemoveListener(ScreenEvent.OpenPanel, OnOpenPanel);
            this.dispatcher.RemoveListener(ScreenEvent.ShowLoader, OnShowLoader);
            this.dispatcher.RemoveListener(ScreenEvent.HideLoader, OnHideLoader);
        }
    }
}
