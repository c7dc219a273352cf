/*
 * Creates a game object named KeyboardListener with a KeyboardListenerView and parents it under
 * the context view. The view then turns typed keys into events.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.context.api;

namespace Assets.Scripts.Core.Testing
{
    public class AddKeyboardListener : EventCommand
    {
        [Inject(ContextKeys.CONTEXT_VIEW)]public GameObject ContextView { get; set; }
        
        public override void Execute()
        {
            var keyboardListenerGo = new GameObject("KeyboardListener");
            keyboardListenerGo.AddComponent<KeyboardListenerView>();
            keyboardListenerGo.transform.SetParent(ContextView.transform);
        }
    }
}
