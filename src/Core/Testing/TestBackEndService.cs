/*
 * Back end that keeps no data. Login and Logout set Connected and dispatch their own event
 * followed by DataReady. The load, clear, save and template methods do nothing, and GetData
 * returns the type's default.
 */
using Assets.Scripts.Service;
using Assets.Scripts.Service.BackEnd;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Core.Testing
{
    public class TestBackEndService : IBackEndService
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }
        public byte[] EmptyData { get; set; }
        public bool Connected { get; set; }
        public string Username { get; set; }
        public string Filename { get; set; }
        
        public void Login()
        {
            Connected = true;
            // LoggedIn goes out before DataReady, so its handlers run first.
            dispatcher.Dispatch(BackEndEvent.LoggedIn);
            dispatcher.Dispatch(BackEndEvent.DataReady);
        }

        /// <summary>
        /// Returns null for any input.
        /// </summary>
        public byte[] ToByteArray(object data)
        {
            return null;
        }

        public void Logout()
        {
            Connected = false;
            dispatcher.Dispatch(BackEndEvent.Logout);
            dispatcher.Dispatch(BackEndEvent.DataReady);
        }

        public void LoadData() { }
        public T GetData<T>()
        {
            return default(T);
        }

        public void Clear() { }
        public void ShowSaveManager() { }
        public void SaveGame(object savedData) { }
        public void SaveGame(object savedData, Texture2D icon) { }
        public void SetTemplate(object data) { }
    }
}
