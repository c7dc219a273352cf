/*
 * Holds the scene's audio sources, which AudioManagerMediator plays and stops by their position in
 * sourceList.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.Manager
{
    public class AudioManager : EventView
    {
        public AudioSource[] sourceList;
        public string RootPath = "Assets/Audio";

        #region Awake

        #endregion

        #region Methods

        #endregion
    }
}
