/*
 * Switches full screens and stacks panels by loading prefabs from Resources at "GUI/" plus the
 * GameElement name. ChangeScreen destroys all open panels and the current screen, then builds the
 * new screen and records the current and previous screens in the screen model. Back sends
 * ChangeScreen again with the previous screen. OpenPanel adds a prefab to the panel container
 * without removing anything. Opened screens and panels are reported to the tracking service.
 */
using System.Collections.Generic;
using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Manager
{

public class ScreenManagerMediator : EventMediator
{

    [Inject]
    public ScreenManager view { get; set; }

    [Inject]
    public IScreenModel screenModel { get; set; }

    [Inject]
    public ITrackingService trackingService { get; set; }

    [Inject]
    public IAdService adService { get; set; }
    
    /// <summary>
    /// The single live screen, replaced on each screen change that succeeds.
    /// </summary>
    private GameObject _currentScreen;

    /// <summary>
    /// Panels opened since the last screen change; Clean destroys all of them together.
    /// </summary>
    private List<GameObject> _panels;

    public override void OnRegister()
    {
        dispatcher.AddListener(ScreenEvent.ChangeScreen, OnChangeScreen);
        dispatcher.AddListener(ScreenEvent.OpenPanel, OnOpenPanel);
        dispatcher.AddListener(ScreenEvent.ShowLoader, OnShowLoader);
        dispatcher.AddListener(ScreenEvent.HideLoader, OnHideLoader);
        _panels = new List<GameObject>();
    }

    private void OnOpenPanel(IEvent payload)
    {
        if (payload == null)
        {
            return;
        }

        var name = (GameElement) payload.data;

        CreateNewPanel(name);
    }

    private void CreateNewPanel(GameElement name)
    {
        // The path is the enum member's name, for example "GUI/SettingsScreen"; with no such
        // prefab, nothing is created or tracked.
        var source = Resources.Load<GameObject>("GUI/" + name);

        if (source == null)
        {
            return;
        }

        var obj = Object.Instantiate(source);
        // Passing false keeps the prefab's local layout relative to the container rather than its
        // world position.
        obj.transform.SetParent(view.PanelContainer, false);
        obj.transform.localScale = Vector3.one;
        _panels.Add(obj);
        trackingService.Screen(name.ToString());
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
        {
            return;
        }
       
        var name = (GameElement)payload.data;

        // Asking for the screen that is already shown does nothing, so any open panels stay.
        if (screenModel.Current == name)
        {
            return;
        }
        
        
        Debug.Log("Changing screen to (pre> " + screenModel.Previous + "):" + name);

        // Back becomes Previous and goes through this handler again, so if Previous is
        // SettingsScreen it dispatches ChangeScreen with SettingsScreen.
        if (name == GameElement.Back)
        {
            name = screenModel.Previous;
            dispatcher.Dispatch(ScreenEvent.ChangeScreen, name);
            return;
        }
        adService.TestConnection();
        // Clean runs before the prefab is loaded, so the old screen and panels are gone even if
        // the new prefab does not exist.
        Clean();
        CreateNewScreen(name);
    }

    private void CreateNewScreen(GameElement name)
    {
        // The level camera is off only for the garage, and this is set even when the prefab fails
        // to load.
        view.LevelCamera.enabled = name != GameElement.GarageScreen;

        var source = Resources.Load<GameObject>("GUI/" + name);

        if (source == null)
        {
            return;
        }

        var obj = Object.Instantiate(source);
        obj.transform.SetParent(view.ScreenContainer, false);
        obj.transform.localScale = Vector3.one;
        _currentScreen = obj;

        // LoadingScreen never becomes Previous. Trace: garage, then loading, then a third screen
        // leaves Previous as the garage, so Back goes to the garage.
        if (screenModel.Current != GameElement.LoadingScreen)
        {
            screenModel.Previous = screenModel.Current;
        }

        screenModel.Current = name;

        // The loading screen is not sent to tracking.
        if (screenModel.Current != GameElement.LoadingScreen)
        {
            trackingService.Screen(screenModel.Current.ToString());
        }
    }

    private void Clean()
    {
        // Every screen change hides the loader.
        view.HideLoader();
        foreach (var panel in _panels)
        {
            Object.Destroy(panel);
        }
        _panels.Clear();

        // Unity's Destroy takes effect later, and the field keeps pointing at the old object until
        // a new screen is assigned.
        if (_currentScreen != null)
        {
            Object.Destroy(_currentScreen);
        }
    }
    
    public override void OnRemove()
    {
        dispatcher.RemoveListener(ScreenEvent.ChangeScreen, OnChangeScreen);
        dispatcher.RemoveListener(ScreenEvent.OpenPanel, OnOpenPanel);
        dispatcher.RemoveListener(ScreenEvent.ShowLoader, OnShowLoader);
        dispatcher.RemoveListener(ScreenEvent.HideLoader, OnHideLoader);
    }

}
}
