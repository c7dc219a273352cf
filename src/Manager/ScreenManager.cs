/*
 * Holds the UI's scene references: the screen and panel containers, the level camera, and a
 * loading indicator. ShowLoader and HideLoader toggle the indicator and do nothing when none is
 * assigned.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Manager
{
    public class ScreenManager : EventView
    {
        #region Properties

        public GameObject _loadingIndicator;
        public Camera LevelCamera;
        public Transform ScreenContainer;
        public Transform PanelContainer;

        #endregion

        #region Methods

        public void HideLoader()
        {
            if (_loadingIndicator == null) return;
            _loadingIndicator.SetActive(false);
        }

        public void ShowLoader()
        {
            if (_loadingIndicator == null) return;
            _loadingIndicator.SetActive(true);
            // Sibling index 1 draws the indicator over the first sibling and under any later ones.
            _loadingIndicator.transform.SetSiblingIndex(1);
        }

        #endregion
    }
}
