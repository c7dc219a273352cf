/*
 * Shows a preview prefab for the current control type and turns arrow, confirm and Escape input
 * into events for its mediator.
 */
using Assets.Scripts.Enum;
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Scripts.View.Base
{
    public class SelectControlScreenView : EventView
    {
        internal const string BackEvent = "BACK_EVENT";
        internal const string ConfirmEvent = "CONFIRM_EVENT";
        internal const string ControllerEvent = "CONTROLLER_EVENT";
        internal const short Next = 1;
        internal const short Previous = 2;

        public RectTransform ControlTypeContainer;

        private GameObject _typeObject;

        public ControlType ControllerType
        {
            set
            {
                if (_typeObject != null)
                    Destroy(_typeObject);

                // The prefab name is the enum name appended, e.g. ControllerTypeA; when none
                // exists the old preview is already gone and the container stays empty.
                var prefab = Resources.Load<GameObject>("ControllerType" + value);

                if (prefab == null)
                    return;

                _typeObject = Instantiate(prefab);
                // False keeps the prefab's local layout inside the container instead of preserving
                // its world position.
                _typeObject.transform.SetParent(ControlTypeContainer, false);
                _typeObject.transform.localScale = Vector3.one;
            }
        }

        public void OnControllerTypeClick(int value)
        {
            // 1 means Next; any other value means Previous.
            dispatcher.Dispatch(ControllerEvent, value == 1 ? Next : Previous);
        }

        public void OnConfirm()
        {
            dispatcher.Dispatch(ConfirmEvent);
        }

        [UsedImplicitly]
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                dispatcher.Dispatch(BackEvent);
            }
        }
    }
}
