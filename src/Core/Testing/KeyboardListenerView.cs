/*
 * On each frame with a new key press, dispatches KeyPressed carrying the characters typed that
 * frame. Presses that type no character are ignored.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Assets.Scripts.Core.Testing
{
    public class KeyboardListenerView : EventView
    {
        private void Update()
        {
            if(!Input.anyKeyDown)
                return;
            
            if(Input.inputString != string.Empty)
                dispatcher.Dispatch(KeyboardEvent.KeyPressed, Input.inputString);
        }
    }
}
