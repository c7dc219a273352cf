// Plain stand-in for the Unity engine: WWW / UnityWebRequest and asset bundles. There is no network here:
// an http(s) URL answers with an error. A local bundle path (streaming assets) answers with an AssetBundle
// named after the file; the scene it holds comes from the scene builder the host registered.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects) { }

        internal static AssetBundle Load(string url, out string error)
        {
            error = null;
            if (url == null || url.Contains("://") && !url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                error = "Cannot connect to destination host (no network): " + url;
                return null;
            }
            return new AssetBundle { name = Path.GetFileNameWithoutExtension(url) };
        }
    }

    public sealed class WWW : IDisposable
    {
        WWW(string url) { this.url = url; assetBundle = AssetBundle.Load(url, out var e); error = e; }
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);
        public string url { get; }
        public string error { get; }
        public AssetBundle assetBundle { get; }
        public void Dispose() { }
    }
}

namespace UnityEngine.Experimental.Networking
{
    public class DownloadHandler { }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        readonly string m_Url;
        public DownloadHandlerAssetBundle(string url, uint crc) { m_Url = url; }
        public AssetBundle assetBundle { get; internal set; }
        internal string Fetch() { assetBundle = AssetBundle.Load(m_Url, out var e); return e; }
    }

    public sealed class UnityWebRequest : IDisposable
    {
        public UnityWebRequest(string url) { this.url = url; }
        public string url { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public string error { get; private set; }
        public AsyncOperation Send()
        {
            if (downloadHandler is DownloadHandlerAssetBundle h) error = h.Fetch();
            else { AssetBundle.Load(url, out var e); error = e; }
            return new AsyncOperation();
        }
        public void Dispose() { }
    }
}
