// Stand-in for the Unity engine (UnityEngine): WWW and AssetBundle over file:// URLs, where a bundle is a folder of
// its assets. An http(s) URL keeps its path and goes to the setting BUNDLE_BASE_URL (default: the bundles shipped in
// src/AssetBundles/), so the hosts the game names are never reached.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal string folder;

        public T LoadAsset<T>(string name) where T : Object
        {
            string file = Directory.GetFiles(folder, name + ".*").FirstOrDefault();
            if (file == null || !typeof(T).IsAssignableFrom(typeof(TextAsset)))
                return null;
            return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = name };
        }
    }

    public class WWW : IDisposable
    {
        public string url { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public AssetBundle assetBundle { get; private set; }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            WWW www = new WWW { url = url, isDone = true };
            string path = Local(url);
            if (path != null && Directory.Exists(path))
                www.assetBundle = new AssetBundle { folder = path, name = Path.GetFileName(path) };
            else
                www.error = "404 Not Found: " + url;
            return www;
        }

        // The folder that a URL names here.
        static string Local(string url)
        {
            Uri uri = new Uri(url);
            if (uri.Scheme == "http" || uri.Scheme == "https")
            {
                string base_ = Environment.GetEnvironmentVariable("BUNDLE_BASE_URL") ?? new Uri(Path.Combine(Application.dataPath, "..", "AssetBundles") + "/").AbsoluteUri;
                uri = new Uri(new Uri(base_.TrimEnd('/') + "/"), uri.AbsolutePath.TrimStart('/'));
            }
            return uri.IsFile ? uri.LocalPath : null;
        }

        public void Dispose()
        {
        }
    }
}
