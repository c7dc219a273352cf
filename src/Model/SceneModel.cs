/*
 * Loads scene asset bundles from StreamingAssets one at a time and adds each scene additively,
 * with one scene per SceneLayer. LoadScene builds a LoadData with the bundle path. If no download
 * is running, it starts a coroutine on the context view's ContextView; otherwise the request waits
 * in a queue. Each download ends in CheckQueue, whether it succeeds or fails, and CheckQueue
 * starts the next queued request. On success the scene replaces whatever its layer held and is
 * recorded in a layer map and a path map, which are kept in step. Clear reverses this: it unloads
 * the scene and bundle and drops both entries. The remaining boolean and string properties are
 * plain state that this class never reads.
 */
using Assets.Scripts.Enum;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.api;
using UnityEngine.SceneManagement;
using AssetBundles;
using strange.extensions.context.impl;
using strange.extensions.mediation.impl;
using System;
using System.IO;
using UnityEngine.Experimental.Networking;
namespace Assets.Scripts.Model
{
    public class SceneModel : ISceneModel
    {        
        /// <summary>
        /// Loaded data per layer; each layer holds at most one entry.
        /// </summary>
        Dictionary<SceneLayer, LoadData> _layerDataMap;
        /// <summary>
        /// The same data keyed by bundle path, used to refuse a bundle that is already loaded.
        /// </summary>
        Dictionary<string, LoadData> _pathDataMap;
        /// <summary>
        /// True while a download coroutine is running; requests made meanwhile are queued.
        /// </summary>
        bool _isBusy;
        Queue<LoadData> _queue;

        /// <summary>
        /// The context view provides the MonoBehaviour that runs the download coroutines.
        /// </summary>
        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject contextView { get; set; }

        [PostConstruct]
        public void OnPostConstruct()
        {
            _layerDataMap = new Dictionary<SceneLayer, LoadData>();
            _pathDataMap = new Dictionary<string, LoadData>();
            _queue = new Queue<LoadData>();
            AfterGarageLoadedScreen = GameElement.GarageScreen;
        }

        /// <summary>
        /// Returns false only when the bundle path is already loaded and the request is not a
        /// reload of that same layer. If "garage" is loaded on a layer, a reload of that layer
        /// reloads the scene from the bundle already in memory, while asking for it on another
        /// layer logs a warning and returns false. Queued requests return true even if they are
        /// refused later in LoadSceneInner.
        /// </summary>
        public bool LoadScene(string name, SceneLayer layer, bool reload)
        {
            var data = new LoadData
            {
                Layer = layer,
                Name = name,
                Path = GetAssetPath(name)
            };

            if (_pathDataMap.ContainsKey(data.Path))
            {
                var existingData = _pathDataMap[data.Path];
                if (existingData.Layer == layer && reload)
                {
                    ReloadLayer(layer);
                }
                else
                {
                    Debug.LogWarning("Already loaded.");
                    return false;
                }
            }
            else if (!_isBusy)
            {
                LoadBundleInner(data);
            }
            else
            {
                _queue.Enqueue(data);
            }

            return true;
        }

        public bool LoadScene(string name, SceneLayer layer)
        {
            return LoadScene(name, layer, false);
        }

        /// <summary>
        /// Unloads the layer's scene and adds it again by scene name; the bundle stays loaded. A
        /// layer with nothing loaded is ignored.
        /// </summary>
        public void ReloadLayer(SceneLayer layer)
        {
            if (!_layerDataMap.ContainsKey(layer)) return;
            var data = _layerDataMap[layer];
            SceneManager.UnloadScene(data.SceneName);
            SceneManager.LoadScene(data.SceneName, LoadSceneMode.Additive); 
        }

        void LoadBundleInner(LoadData data)
        {
            // StartCoroutine needs a MonoBehaviour, taken from the ContextView component on the
            // context view.
            MonoBehaviour mono = contextView.GetComponent<ContextView>();
            // Set before the coroutine starts, because the coroutine runs synchronously up to its
            // first yield.
            _isBusy = true;
            try
            {
                // A failed download is reported by the coroutine itself, which then moves the
                // queue on.
                mono.StartCoroutine(LoadBundleWithWww(data));
            }
            catch (Exception e) 
            {
                // If the coroutine cannot be started, the problem is logged and the queue moves
                // on, so later requests still run.
                Debug.LogWarning(data.Name + " scene loading problem. " + e.Message);
                CheckQueue();
            }
        }

        /// <summary>
        /// Clears the busy flag before dequeuing, because LoadBundleInner sets it again for the
        /// next request.
        /// </summary>
        void CheckQueue()
        {
            _isBusy = false;
            if (_queue.Count > 0)
            {
                LoadBundleInner(_queue.Dequeue());
            }
        }

        IEnumerator LoadBundleWithWww(LoadData data)
        {
            // Version 1 is passed to the cache, so a bundle already cached for this path at
            // version 1 is reused instead of downloaded.
            using (var www = WWW.LoadFromCacheOrDownload(data.Path, 1))
            {
                yield return www;

                if (www.error != null)
                {
                    Debug.LogWarning(data.Name + " scene loading problem. " + www.error);
                    CheckQueue();
                    yield break;
                }

                data.Bundle = www.assetBundle;
                OnLoadCompleted(data);
            }
        }

        IEnumerator LoadBundleWithUwr(LoadData data)
        {
                using (UnityWebRequest www = new UnityWebRequest(data.Path))
                {
                    // A CRC of 0 turns off the bundle CRC check.
                    DownloadHandlerAssetBundle handler = new DownloadHandlerAssetBundle(www.url, 0);
                    www.downloadHandler = handler;
                    yield return www.Send();
                    if (www.error != null)
                    {
                        Debug.LogWarning(data.Name + " scene loading problem. " + www.error);
                        CheckQueue();
                        yield break;
                    }
                    data.Bundle = handler.assetBundle;
                    OnLoadCompleted(data);
                }
        }

        void OnLoadCompleted(LoadData data)
        {
            // The queue moves on before this scene is placed, so the next download can start while
            // the scene is added.
            CheckQueue();
            LoadSceneInner(data);
        }

        void LoadSceneInner(LoadData data)
        {
            // A bundle path that a queued request for another layer loaded meanwhile is refused,
            // as LoadScene refuses it, so the two maps stay in step.
            LoadData loaded;
            if (_pathDataMap.TryGetValue(data.Path, out loaded) && loaded.Layer != data.Layer)
            {
                Debug.LogWarning("Already loaded.");
                return;
            }
            // Clearing first replaces the layer's previous scene and bundle; without it, Add would
            // throw on the duplicate layer key.
            Clear(data.Layer);
            Add(data);
        }

        void Add(LoadData data)
        {
            _layerDataMap.Add(data.Layer, data);
            _pathDataMap.Add(data.Path, data);

            // The scene name is the given name with its first letter upper-cased, while the bundle
            // file name is lower-cased; for example, "garage" gives scene "Garage" from
            // garage.unity3d.
            data.SceneName = FirstLetterToUpper(data.Name);
            SceneManager.LoadScene(data.SceneName, LoadSceneMode.Additive);
        }

        /// <summary>
        /// Unload(true) also destroys objects loaded from the bundle. The entry is dropped from
        /// both maps before unloading, and GC.Collect then reclaims what was freed. A layer with
        /// nothing loaded is ignored.
        /// </summary>
        public void Clear(SceneLayer layer)
        {
            if (!_layerDataMap.ContainsKey(layer)) return;

            var data = _layerDataMap[layer];
            _layerDataMap.Remove(layer);
            _pathDataMap.Remove(data.Path);

            SceneManager.UnloadScene(data.SceneName);
            data.Bundle.Unload(true);
            data.Dispose();
            GC.Collect();
        }

        public void ClearLayers(SceneLayer[] layers)
        {
            foreach (var layer in layers)
            {
                Clear(layer);
            }
        }

        public bool EnvironmentLoaded { get; set; }

        public bool CarLoaded { get; set; }
        public bool GarageLoaded { get; set; }

        public bool LevelLoading { get; set; }

        public GameElement AfterGarageLoadedScreen { get; set; }

        public string LastEnvironment { get; set; }

        /// <summary>
        /// For example, "Garage" gives streamingAssetsPath/&lt;platform name&gt;/garage.unity3d,
        /// using the platform's directory separator.
        /// </summary>
        string GetAssetPath(string sceneName)
        {
            string path = Application.streamingAssetsPath + Path.DirectorySeparatorChar;
            path += AssetBundles.Utility.GetPlatformName() + Path.DirectorySeparatorChar;
            path += sceneName.ToLower() + ".unity3d";
            return path;
        }

        /// <summary>
        /// "garage" gives "Garage", "a" gives "A", the empty string stays empty, and null returns
        /// null.
        /// </summary>
        string FirstLetterToUpper(string str)
        {
            if (str == null) return null;
            if (str.Length > 1) return char.ToUpper(str[0]) + str.Substring(1);
            return str.ToUpper();
        }
    }

    /// <summary>
    /// One scene bundle request, either pending or loaded. Dispose only drops the Bundle reference;
    /// Clear unloads the bundle before calling it.
    /// </summary>
    internal class LoadData : IDisposable
    {
        public string Name { get; set; }
        public string SceneName { get; set; }
        public string Path { get; set; }
        public SceneLayer Layer { get; set; }
        public AssetBundle Bundle { get; set; }

        public void Dispose()
        {
            Bundle = null;
        }
    }
}
