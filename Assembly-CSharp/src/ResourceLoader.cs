/*
 * Downloads the asset bundles listed in a remote manifest and loads assets from them by path.
 * CheckVersion starts DownloadManifest, which fetches manifest.json under remote/BuildTarget,
 * records each bundle's hash and CRC, and queues one request per bundle. LoadBundles then fetches
 * the bundles one at a time through Unity's download cache, raising progress, speed and error
 * events. At the end it maps every asset under Assets/Resource/ to its bundle and raises
 * OnSuccess. Load finds assets only after that map is built and returns null before then. The
 * single instance lives on a persistent GameObject created on first access.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Build.Pipeline;

using AppCore;
using Common;

public class
       ResourceLoader : MonoBehaviour, AppCore.Common.IResourceLoader 
{
    /// <summary>
    /// Serialisable form of the manifest JSON: bundle names and their details as two parallel
    /// arrays matched by index.
    /// </summary>
    [Serializable]
    public class CompatibilityAssetBundleManifestData
    {
        public string[] m_Keys;
        public BundleDetails[] m_Values;

        public CompatibilityAssetBundleManifest ToAssetBundleManifest()
        {
            Dictionary<string, BundleDetails> details = new Dictionary<string, BundleDetails>();
            // Pairs are read up to the end of the shorter array; a repeated key keeps its first
            // details.
            for (int i = 0; i < m_Keys.Length && i < m_Values.Length; i++)
            {
                string key = m_Keys[i];
                if (!details.ContainsKey(key))
                {
                    details.Add(key, m_Values[i]);
                }
            }
            CompatibilityAssetBundleManifest manifest = ScriptableObject.CreateInstance<CompatibilityAssetBundleManifest>();
            manifest.SetResults(details);
            return manifest;
        }
    }

    [Serializable]
    private struct AssetBundleRequest
    {
        public string name;
        public UnityWebRequest webReq;      
    }

    public event Action<string> OnAssetBundleUnload;

    public event Action<int, int> OnFilesProgressChanged;
    public event Action<float> OnBytesProgressChanged;

    public event Action<Uri, float> OnDownloading;
    public event Action<string> OnError;
    public event Action OnSuccess;

    private static ResourceLoader instance;
    public const string Platform_Path = "Platform";

    public string BuildTarget { get; private set; }

    private string LocalCachedPath { get; set; }

    /// <summary>
    /// Bundles held in memory, keyed by name; filled by downloads and by Load, and emptied one
    /// entry at a time by UnloadBundleAndAllLoadedObjects.
    /// </summary>
    private Dictionary<string, AssetBundle> loadedBundles;  
    /// <summary>
    /// Keyed by asset path without folder prefix or extension; each value gives the full asset name
    /// and its bundle.
    /// </summary>
    private Dictionary<string, ResLoadInfo> assetsMap;
    /// <summary>
    /// Hash and CRC of each bundle from the latest manifest; Load uses them to find the cached copy
    /// on disk.
    /// </summary>
    private Dictionary<string, BundleVerInfo> bundleVerInfoDic;

    private struct ResLoadInfo
    {
        public string assetName;
        public string assetBundleName;
    }
    private struct BundleVerInfo
    {
        public Hash128 hash;
        public uint crc;
    }

    public static ResourceLoader Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject(nameof(ResourceLoader));
                DontDestroyOnLoad(go);

                instance = go.AddComponent<ResourceLoader>();
                instance.loadedBundles = new Dictionary<string, AssetBundle>();
                // Asset names in bundles are lower-case while callers pass paths in any case
                // ("Views/Friend/UIFriendItem"), so keys compare without case.
                instance.assetsMap = new Dictionary<string, ResLoadInfo>(StringComparer.OrdinalIgnoreCase);
                instance.bundleVerInfoDic = new Dictionary<string, BundleVerInfo>();
                // BuildTarget names this platform's remote subfolder and is read from a text asset
                // in Resources.
                instance.BuildTarget = Resources.Load<TextAsset>(Platform_Path).text;

                List<string> cachedPaths = new List<string>();
                Caching.GetAllCachePaths(cachedPaths);          
                // The first cache path is where Load looks for bundles that are not in memory.
                instance.LocalCachedPath = cachedPaths[0];
            }

            return instance;
        }
    }

    public static bool Destroyed { get; private set; }

   public void CheckVersion(string remote)
    { 
        // Runs on the singleton's coroutines, so the download keeps going across scene loads.
        instance.StartCoroutine(instance.DownloadManifest(remote));
    }

    public T Load<T>(string assetPath, out string assetBundleName) where T : UnityEngine.Object
    {
        // Backslashes become forward slashes so Windows-style paths match the map keys.
        assetPath = assetPath.Replace("\\", "/");
        T obj = default(T);
        assetBundleName = null;

        // An unmapped path returns null with a null bundle name; a mapped one reports its bundle
        // name, which callers can later pass to unload it.
        if (assetsMap.TryGetValue(assetPath, out ResLoadInfo info))
        {
            assetBundleName = info.assetBundleName;
            if (!loadedBundles.TryGetValue(assetBundleName, out AssetBundle bundle))
            {
                if (bundleVerInfoDic.TryGetValue(assetBundleName, out BundleVerInfo verInfo))
                {
                    // Reads the bundle that the download cache stored under
                    // LocalCachedPath/bundleName/hash and checks it against the manifest CRC. It
                    // is kept in loadedBundles so later loads reuse it.
                    string streamingAssetBundleDir = Path.Combine(LocalCachedPath, assetBundleName, verInfo.hash.ToString());
                    bundle = AssetBundle.LoadFromFile(Path.Combine(streamingAssetBundleDir, "__data"), verInfo.crc);
                    loadedBundles.Add(assetBundleName, bundle);
                }
                else
                {
                    Debug.LogWarningFormat("{0} Don't Find AssetBundle",assetPath);
                    return default(T);
                }
            }

            obj = bundle.LoadAsset<T>(info.assetName);
        }

        return obj;
    }
    /// <summary>
    /// Same lookup as Load&lt;T&gt;, but with the asset type given at run time.
    /// </summary>
    public UnityEngine.Object Load(string assetPath, Type typeInfo, out string assetBundleName)
    {
        assetPath = assetPath.Replace("\\", "/");
        UnityEngine.Object obj = null;
        assetBundleName = null;

        if (assetsMap.TryGetValue(assetPath, out ResLoadInfo info))
        {
            assetBundleName = info.assetBundleName;
            if (!loadedBundles.TryGetValue(assetBundleName, out AssetBundle bundle))
            {
                if (bundleVerInfoDic.TryGetValue(assetBundleName, out BundleVerInfo verInfo))
                {
                    string streamingAssetBundleDir = Path.Combine(LocalCachedPath, assetBundleName, verInfo.hash.ToString());
                    bundle =  AssetBundle.LoadFromFile(Path.Combine(streamingAssetBundleDir,"__data"),verInfo.crc);
                    loadedBundles.Add(assetBundleName, bundle);
                }
                else
                {
                    Debug.LogWarningFormat("{0} Don't Find AssetBundle", assetPath);
                    return null;
                }
            }

            obj = bundle.LoadAsset(info.assetName, typeInfo);
        }

        return obj;
    }

    public void UnloadBundleAndAllLoadedObjects(string assetBundleName)
    {
        if (loadedBundles.TryGetValue(assetBundleName, out AssetBundle loadedBundle))
        {
            // Raised before unloading so listeners can release references while the bundle still
            // exists; Unload(true) also destroys every object already loaded from it.
            OnAssetBundleUnload?.Invoke(loadedBundle.name);

            loadedBundle.Unload(true);
            loadedBundles.Remove(assetBundleName);
        }
    }

    const string Resources_Path = "Assets/Resource/";
    /// <summary>
    /// Must equal the length of Resources_Path; BuildAssetsMap cuts that many characters off the
    /// front of each asset name.
    /// </summary>
    const int Resources_Path_Length = 16; //Resources_Path.Length;

    IEnumerator DownloadManifest(string remote)
    {
        // With remote R and build target T, the manifest is read from R/T/manifest.json and each
        // bundle from R/T/<bundle>.
        string platformDir = string.Format("{0}/{1}", remote, BuildTarget);
        string manifestUrl = platformDir + "/manifest.json";

        var webReq = UnityWebRequest.Get(manifestUrl);

        OnBytesProgressChanged?.Invoke(0);
        OnFilesProgressChanged?.Invoke(0,1);
        
        Singleton<LiveController>.Instance.ReportOperation((int)LiveOperationCode.LogReportSpeedStartMainfil, SystemInfo.Instance.GetNetworkOperatorName(), SystemInfo.Instance.IsMobileDataEnabled().ToString(), "", "");
        Singleton<PlatformManager>.Instance.CurrentPlatform.ReportOperation(PlatformReportOperationReason.StartLoading);
        var asyncOp = webReq.SendWebRequest();

        while (!asyncOp.isDone)
        {
            OnBytesProgressChanged?.Invoke(asyncOp.progress);
            yield return null;
        }

        // On failure OnError receives the request's message and the coroutine stops, leaving the
        // previous bundle version info in place.
        if (webReq.isNetworkError || webReq.isHttpError)
        {
            OnError?.Invoke(webReq.error);
            webReq.Dispose();
            yield break;
        }
        OnBytesProgressChanged?.Invoke(1);
        OnFilesProgressChanged?.Invoke(1, 1);
        CompatibilityAssetBundleManifestData data = JsonUtility.FromJson<CompatibilityAssetBundleManifestData>(webReq.downloadHandler.text);

        webReq.Dispose();

        CompatibilityAssetBundleManifest manifest = data.ToAssetBundleManifest();

        string[] allAssetBundles = manifest.GetAllAssetBundles();

        List<AssetBundleRequest> list = new List<AssetBundleRequest>();

        // Cleared before refilling so Load uses only hashes from this manifest.
        bundleVerInfoDic.Clear();

        for (int i = 0; i < allAssetBundles.Length; i++)
        {
            string bundle = allAssetBundles[i];
            Hash128 hash = manifest.GetAssetBundleHash(bundle);
            uint crc = manifest.GetAssetBundleCrc(bundle);
            string path = string.Format("{0}/{1}",platformDir,bundle);
            // Passing the hash and CRC lets Unity serve an already cached copy of that exact
            // version instead of downloading it, and reject damaged data.
            list.Add(new AssetBundleRequest()
            {
                name = bundle,
                webReq = UnityWebRequestAssetBundle.GetAssetBundle(path, hash, crc)
            });

            bundleVerInfoDic.Add(bundle, new BundleVerInfo() { hash = hash, crc = crc });

            Debug.LogFormat("url={0};hash={1};crc={2}",path, hash, crc);
            
        }

        StartCoroutine(LoadBundles(list));
    }

    IEnumerator LoadBundles(List<AssetBundleRequest> list)
    {
        int totalFile = list.Count;
        int loadedCount = 0;
        while (list.Count > 0)
        {
            AssetBundleRequest request = list[0];
            ulong downloadedBytes = 0;
            bool isLoaded = false;
            // A bundle already loaded under the same name is not requested again but still counts
            // toward file progress.
            var allLoadedAssetBundles = AssetBundle.GetAllLoadedAssetBundles();
            foreach (var bundle in allLoadedAssetBundles)
            {
                if (bundle.name == request.name)
                {
                    isLoaded = true;
                }
                
            }
            
            if(isLoaded==false)
            {
                OnBytesProgressChanged?.Invoke(0);
                OnFilesProgressChanged?.Invoke(loadedCount, totalFile);
                var asyncOp = request.webReq.SendWebRequest();
                // A realtime wait keeps the half-second poll steady even when the game's time
                // scale changes.
                var interval = new WaitForSecondsRealtime(0.5f);
                while (!asyncOp.isDone)
                {
                    float percent = asyncOp.progress;
                    if (percent > 0)
                    {                       
                        // Subtracts the bytes seen at the previous poll and divides by the 0.5 s
                        // interval; 600000 new bytes are reported as 1200000 per second.
                        ulong downloaded = request.webReq.downloadedBytes - downloadedBytes;
                        //每秒下载的字节数
                        OnDownloading?.Invoke(request.webReq.uri, ((float)downloaded) / 0.5f);
                    }
                    downloadedBytes = request.webReq.downloadedBytes;
                    OnBytesProgressChanged?.Invoke(percent);
                    yield return interval;
                }

                // Any failed bundle stops the whole run; the asset map is not built and OnSuccess
                // is not raised.
                if (request.webReq.isNetworkError || request.webReq.isHttpError)
                {
                    OnError?.Invoke(request.webReq.error);
                    request.webReq.Dispose();
                    yield break;
                }

                OnBytesProgressChanged?.Invoke(1);

                AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(request.webReq);
                // Stored under the bundle's own name, which Load and
                // UnloadBundleAndAllLoadedObjects use as the key.
                loadedBundles.Add(bundle.name, bundle);

                request.webReq.Dispose();
            }

            loadedCount++;
            OnFilesProgressChanged?.Invoke(loadedCount, totalFile);

            list.RemoveAt(0);
        }
        // Built only after every bundle is loaded, because asset names are read from the loaded
        // bundles.
        GenAssetsPathMap();
        OnSuccess?.Invoke();
    }

    void GenAssetsPathMap()
    {
        foreach (var kvp in loadedBundles)
        {
            string[] assetPathArray = kvp.Value.GetAllAssetNames();
            BuildAssetsMap(assetPathArray, kvp.Key);
        }
    }

    void BuildAssetsMap(IEnumerable<string> allAsset, string bundleName)
    {
        foreach (var asset in allAsset)
        {
            // Only assets under Assets/Resource/ are addressable. Bundles give lower-case names,
            // so the folder is matched without case: "assets/resource/ui/icon.png" becomes key
            // "ui/icon", which Load also finds as "UI/Icon".
            if (asset.StartsWith(Resources_Path, StringComparison.OrdinalIgnoreCase))
            {
                int lastIndexOfDot = asset.LastIndexOf('.');
                string pathWithoutExtension = asset.Substring(Resources_Path_Length, lastIndexOfDot - Resources_Path_Length);
                // When two bundles contain the same path, the first bundle enumerated keeps the
                // entry.
                if (!assetsMap.ContainsKey(pathWithoutExtension))
                {
                    assetsMap.Add(pathWithoutExtension, new ResLoadInfo() { assetName = asset, assetBundleName = bundleName });
                }
            }
        }
    }

    void OnDestroy()
    {
        // Clearing the static reference lets the next Instance access create a fresh loader;
        // Destroyed stays true.
        instance = null;
        loadedBundles?.Clear();
        assetsMap?.Clear();
        bundleVerInfoDic?.Clear();
        Destroyed = true;
    }

}
