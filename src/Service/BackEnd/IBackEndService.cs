using UnityEngine;

namespace Assets.Scripts.Service.BackEnd
{
    /// <summary>
    /// Sign-in and the saved game. LoggedIn follows Login, DataReady follows LoadData.
    /// </summary>
    public interface IBackEndService
    {
        byte[] EmptyData { get; set; }
        bool Connected { get; set; }
        string Username { get; set; }
        string Filename { get; set; }
        void Login();
        void Logout();
        byte[] ToByteArray(object data);
        void LoadData();
        T GetData<T>();
        void Clear();
        void ShowSaveManager();
        void SaveGame(object savedData);
        void SaveGame(object savedData, Texture2D icon);
        void SetTemplate(object data);
    }
}
