/*
 * One options object serves every conversion. SetTemplate keeps a default, LoadData reads the
 * stored string and raises DataReady, GetData deserializes the save or else the default, and
 * SaveGame and Clear write or delete it.
 */
using System;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace Assets.Scripts.Service.BackEnd
{
    /// <summary>
    /// Keeps the saved game in PlayerPrefs under Application.bundleIdentifier. No sign-in service
    /// is reached: Login connects at once. The fields of [Serializable] classes are saved, the
    /// [NonSerialized] ones left out, as JSON text.
    /// </summary>
    public class BackEndService : IBackEndService
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { UseSerializableFields } }
        };

        string _data;
        string _template;

        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }

        public byte[] EmptyData { get; set; }
        public bool Connected { get; set; }
        public string Username { get; set; }
        public string Filename { get; set; }

        static string Key
        {
            get { return Application.bundleIdentifier; }
        }

        public void Login()
        {
            Connected = true;
            dispatcher.Dispatch(BackEndEvent.LoggedIn);
        }

        public void Logout()
        {
            Connected = false;
            dispatcher.Dispatch(BackEndEvent.Logout);
        }

        public byte[] ToByteArray(object data)
        {
            // Uses the runtime type, so the fields of the actual class are written; a null data
            // throws at GetType.
            return Encoding.UTF8.GetBytes(JsonSerializer.Serialize(data, data.GetType(), Options));
        }

        public void LoadData()
        {
            // With no stored save, _data becomes null, so GetData falls back to the template.
            _data = PlayerPrefs.HasKey(Key) ? PlayerPrefs.GetString(Key) : null;
            dispatcher.Dispatch(BackEndEvent.DataReady);
        }

        /// <summary>
        /// The loaded save, or the template when there is none.
        /// </summary>
        public T GetData<T>()
        {
            var json = _data ?? _template;
            // With neither a save nor a template, this returns default(T), which is null for a
            // class.
            return json == null ? default(T) : JsonSerializer.Deserialize<T>(json, Options);
        }

        public void Clear()
        {
            _data = null;
            PlayerPrefs.DeleteKey(Key);
            PlayerPrefs.Save();
        }

        public void ShowSaveManager()
        {
            Debug.Log("No save manager without a sign-in service.");
        }

        public void SaveGame(object savedData)
        {
            // Keeping the JSON in _data lets GetData return the new save without a call to
            // LoadData.
            _data = Encoding.UTF8.GetString(ToByteArray(savedData));
            PlayerPrefs.SetString(Key, _data);
            PlayerPrefs.Save();
        }

        public void SaveGame(object savedData, Texture2D icon)
        {
            SaveGame(savedData);
        }

        public void SetTemplate(object data)
        {
            _template = Encoding.UTF8.GetString(ToByteArray(data));
        }

        static void UseSerializableFields(JsonTypeInfo info)
        {
            // Lists, dictionaries, primitives and types without [Serializable] keep the default
            // contract.
            if (info.Kind != JsonTypeInfoKind.Object || !info.Type.IsSerializable) return;
            // Drops the public properties found by default, so only fields go into the JSON.
            info.Properties.Clear();
            // Walks each class up to object with DeclaredOnly, so private fields of base classes
            // are found and no field is added twice.
            for (var type = info.Type; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsNotSerialized) continue;
                    var property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                    // Reflection reads and writes the field, so private fields round-trip too.
                    property.Get = field.GetValue;
                    property.Set = field.SetValue;
                    info.Properties.Add(property);
                }
            }
        }
    }
}
