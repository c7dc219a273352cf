using Assets.Scripts.Enum;
using Assets.Scripts.Event;
using Assets.Scripts.Model;
using Assets.Scripts.Service.InHouse;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Service
{
    /// <summary>
    /// Opens the ad panel. No in-house ad server is reached, so the panel has no picture (a null
    /// sprite) and confirming opens the server address given to Init, if any.
    /// </summary>
    public class InHouseAdService : IInHouseAdService
    {
        string _serverUrl;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        [Inject]
        public IScreenModel screenModel { get; set; }

        public InHouseAdShowStyle Style { get; set; }

        public void Init(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        public void Show()
        {
            screenModel.ClearCallbacks();
            screenModel.Sprite = null;
            if (!string.IsNullOrEmpty(_serverUrl))
            {
                screenModel.OnConfirm = () => Application.OpenURL(_serverUrl);
            }
            dispatcher.Dispatch(ScreenEvent.OpenPanel, GameElement.AdPanel);
        }
    }
}
