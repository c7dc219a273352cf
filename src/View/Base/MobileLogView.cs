/*
 * Shows messages newest first in a Text on the same object, taking them from Add calls and from
 * Unity's log stream.
 */
using JetBrains.Annotations;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.View.Base
{
	public class MobileLogView : EventView
	{
	    private Text _messageText;
	    private bool _inited;

        protected override void Awake()
        {
            base.Awake();
            Init();
        }

	    private void Init()
	    {
	        // Init runs lazily from every entry point, so Add can arrive before Awake and the log
	        // handler is still subscribed just once.
	        if (_inited) return;
	        _messageText = GetComponent<Text>();
	        Application.logMessageReceived += HandleUnityLog;
	        _inited = true;
	    }

	    private void HandleUnityLog(string logString, string stackTrace, LogType type)
	    {
	        // Plain Log entries are skipped; warnings, errors, asserts and exceptions are shown.
	        if (LogType.Log == type) return;
            Init();
	        _messageText.text = logString + "\n" + _messageText.text;
	    }

	    public void Add(string message)
	    {
            Init();
	        _messageText.text = message + "\n" + _messageText.text;
	    }

        [UsedImplicitly]
        protected override void OnDestroy()
        {
            base.OnDestroy();
            Application.logMessageReceived -= HandleUnityLog;
        }
	}
}
