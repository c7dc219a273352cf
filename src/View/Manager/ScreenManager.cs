/*
 * A scene-level holder for the level camera, the screen and panel containers and an optional
 * loading indicator; ShowLoader and HideLoader switch the indicator on and off and do nothing when
 * none is assigned.
 */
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

public class ScreenManager : EventView
{
    public GameObject _loadingIndicator;

    public Camera LevelCamera;
    public Transform ScreenContainer;
    public Transform PanelContainer;

    public void HideLoader()
    {
        if (_loadingIndicator == null)
        {
            return;
        }


        _loadingIndicator.SetActive(false);
    }

    public void ShowLoader()
    {
        if (_loadingIndicator == null)
        {
            return;
        }
        _loadingIndicator.SetActive(true);
        // Index 1 draws it above the first sibling but beneath any later siblings in the UI
        // hierarchy.
        _loadingIndicator.transform.SetSiblingIndex(1);
    }
}
}
