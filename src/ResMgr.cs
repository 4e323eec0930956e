/*
 * Keeps a local copy of downloadable resources in step with a remote server, and loads assets
 * either from that copy or from built-in Resources. SyncRes reads the local and server version
 * lists into two dictionaries. GetSyncResList then queues every server file whose hash is missing
 * or different locally, and SyncResNow downloads the queue one file at a time. Each file is
 * gunzipped onto disk by ReplaceLocalResZip, and the local version file is rewritten after each
 * one. Progress is reported only through GameMgr.hasSyncRes. The Load overloads try local asset
 * bundles when loadFromAssetBundle is set, cache the opened bundles in two dictionaries, and
 * otherwise fall back to Resources.Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Helpers;
using ICSharpCode.SharpZipLib.GZip;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The static path fields stay null until Awake runs, so no sync or load should be started before
/// then.
/// </summary>
public class ResMgr : Core.MonSingleton<ResMgr>
{
    public static string SERVER_RES_URL;
    public static string LOCAL_RES_URL;
    public static string LOCAL_RES_PATH;

    //这个只本地储存根本版本的号
    public static string RES_VERSION_NAME;
    public static string LOCAL_GOOD_ICON_PATH;
    public bool loadFromAssetBundle = false;

    /// <summary>
    /// Maps file name to hash; it mirrors the version file on disk and is the only thing
    /// SaveLocalResVersion writes out.
    /// </summary>
    private Dictionary<string, string> resVersionLocal = new Dictionary<string, string>();
    private Dictionary<string, string> resVersionServer = new Dictionary<string, string>();
    Dictionary<string, Sprite> spriteDic = new Dictionary<string, Sprite>();
    /// <summary>
    /// Pending downloads, consumed from the front by SyncResNow.
    /// </summary>
    private List<string> resSyncList = new List<string>();
    public int resSyncCountRemain;
    public int resSyncCountTotal;
    private bool resNeedSync = false;

    /// <summary>
    /// Keys are paths relative to LOCAL_RES_PATH with forward slashes, for example
    /// "ui/base/a.assetbundle", so Load can match them against path + ".assetbundle".
    /// </summary>
    private Dictionary<string, AssetBundle> loadBaseAssetBundles = new Dictionary<string, AssetBundle>(); //存储已经加载的 base asset bundle
    /// <summary>
    /// Bundles stay open until DestroyLoadAssetBundles unloads them.
    /// </summary>
    private Dictionary<string, AssetBundle> loadDynamicAssetBundles = new Dictionary<string, AssetBundle>();//存储已经加载的 动态的 asset bundle

    /// <summary>
    /// One-shot flag: it silences only the next failure warning in Load(path, unload) and is then
    /// reset.
    /// </summary>
    public bool IgnoreWarning;

    public static ResMgr GetInstance()
    {
        return Inst;
    }

    void Awake()
    {
        SERVER_RES_URL = "http://203.0.113.10/store/StreamingAssets_ad/";
		LOCAL_RES_URL = "file://" + Application.persistentDataPath+"/Res/";
        LOCAL_RES_PATH = Application.persistentDataPath + "/Res/";
        // Find returns null when no object named "ResMgr" exists in the scene.
        GameObject gameObject = GameObject.Find("ResMgr");
		//这个只本地储存根本版本的号
		RES_VERSION_NAME = "res_version.unity";
		LOCAL_GOOD_ICON_PATH = Application.persistentDataPath + "/ImageCache/";
		// The icon cache folder must exist before DownloadImage writes into it.
		if(!Directory.Exists(Application.persistentDataPath + "/ImageCache/"))
			Directory.CreateDirectory(Application.persistentDataPath + "/ImageCache/");
		Debug.Log(string.Format ("兑换商城图片缓存路径：<color=red>{0}</color>",LOCAL_GOOD_ICON_PATH));
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The coroutine yields once and ends, while the real work runs in nested callbacks, so callers
    /// have to poll GameMgr.hasSyncRes instead of waiting on this coroutine.
    /// </summary>
    public IEnumerator SyncRes()
    {
        StartCoroutine(LoadSeverRes(LOCAL_RES_URL + RES_VERSION_NAME, localVersion =>
        {
            // A missing local list, as on a first run, leaves resVersionLocal empty, so every
            // server file gets queued.
            if (localVersion.error == null)
            {
                ParseResVersion(localVersion.text, resVersionLocal);
            }

            // The server list is requested only after the local one has finished, so the
            // comparison always has both sides.
            StartCoroutine(LoadSeverRes(SERVER_RES_URL + RES_VERSION_NAME, result =>
            {
                if(result.error == null)
                {
                    ParseResVersion(result.text, resVersionServer);

                    GetSyncResList();

                    if (resNeedSync)
                    {
                        SyncResNow();
                    }
                    else
                    {
                        GameMgr.hasSyncRes = 1;
                    }
                }
                else
                {
                    // When the server list can't be fetched, no local file is touched.
                    GameMgr.hasSyncRes = -1;
                }
            }));
        }));
        yield return 0;
    }

    /// <summary>
    /// Example: server {a;1, b;2} and local {a;1, b;3} give the queue [b]. Entries that exist only
    /// locally are neither queued nor deleted.
    /// </summary>
    void GetSyncResList()
    {
        foreach (KeyValuePair<string, string> pair in resVersionServer) //服务器上的
        {
            string filename = pair.Key;
            string serverHash = pair.Value;
            // GetFullPath resolves names such as "../x" to a location outside the folder, and
            // those entries are skipped.
            if (!Path.GetFullPath(LOCAL_RES_PATH + filename).StartsWith(Path.GetFullPath(LOCAL_RES_PATH)))
                continue; //文件名不能指向资源目录之外
            if (!resVersionLocal.ContainsKey(filename))
            {
                resSyncList.Add(filename);
            }
            else
            {
                string localHash;
                resVersionLocal.TryGetValue(filename, out localHash);
                if (!serverHash.Equals(localHash))
                { //需要下载
                    resSyncList.Add(filename);
                }
            }
        }
        resSyncCountTotal = resSyncCountRemain = resSyncList.Count;
        resNeedSync = resSyncCountTotal > 0;
    }

    void SyncResNow()
    {
        // Recursion through download callbacks drives this method: each callback removes the head
        // of the queue and calls it again until the list is empty.
        resSyncCountRemain = resSyncList.Count;
        if (resSyncCountRemain == 0)
        { //同步完成
            GameMgr.hasSyncRes = 1;
            return;
        }
        string file = resSyncList[0]; //取第一个
        // The full URL, server prefix included, goes through UrlEncode.
        string url = Helpers.HttpHelper.UrlEncode(SERVER_RES_URL + file);
        StartCoroutine(LoadSeverRes(url, w =>
        {
            Debug.Log("下载文件：" + url);
            // A failed download is dropped from the queue without a retry. Its local hash is not
            // updated, so the next SyncRes queues it again.
            if (string.IsNullOrEmpty(w.error))
            {
                ReplaceLocalResZip(file, w.bytes);
            }
            resSyncList.RemoveAt(0);
            SyncResNow(); //自动下载下一个
        }));
    }

    //替换本地的旧文件
    void ReplaceLocalRes(string filename, byte[] data)
    {
        // Overwrites the file at its relative path, then records the server hash and saves the
        // version list.
        string path = LOCAL_RES_PATH + filename;
        string dir = Path.GetDirectoryName(path);
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        FileStream fs = new FileStream(path, FileMode.Create);
        fs.Write(data, 0, data.Length);
        fs.Flush();
        fs.Close();
        UpdateLocalResVersion(filename);
        SaveLocalResVersion();
    }

    /// <summary>
    /// Files arrive gzip-compressed. They are written to name.zip, decompressed to the real name,
    /// and the temporary file is deleted; everything after directory creation runs through
    /// ThreadMgr.RunAsync.
    /// </summary>
    void ReplaceLocalResZip(string filename, byte[] data)
    {
        var path = LOCAL_RES_PATH + filename;
        var dir = Path.GetDirectoryName(path);
        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }

        ThreadMgr.RunAsync(delegate
        {
            var zipPath = path + ".zip";
            {
                var fs = new FileStream(zipPath, FileMode.Create);
                fs.Write(data, 0, data.Length);
                fs.Flush();
                fs.Close();
            }

            DecompressFileGZip(zipPath, path);
            File.Delete(zipPath);
            // The version is recorded only after decompression returns. If DecompressFileGZip
            // throws, the old hash stays and the file is fetched again on the next sync.
            UpdateLocalResVersion(filename);
            SaveLocalResVersion();
        });
    }

    //解压GZip
    void DecompressFileGZip(string inFile, string outFile)
    {
        GZipInputStream gzi = new GZipInputStream(File.OpenRead(inFile));
        FileStream fs = File.Open(outFile, FileMode.Create);
        try
        {
            // Reads go in chunks of at most 2048 bytes. Because size is reused as the request
            // length, a short read lowers the later requests, and the loop ends only when Read
            // returns 0.
            int size = 2048;
            byte[] data = new byte[size];

            while (true)
            {
                size = gzi.Read(data, 0, size);
                if (size > 0)
                {
                    fs.Write(data, 0, size);
                }
                else
                {
                    break;
                }
            }
        }
        catch (Exception e)
        {
            // The message is printed and the exception rethrown. The finally block still closes
            // both streams.
            Console.WriteLine(e.Message);
            throw;
        }
        finally
        {
            fs.Flush();
            fs.Close();
            gzi.Close();
        }
    }

    //更新已下载资源的版本
    void UpdateLocalResVersion(string filename)
    {
        // The hash comes from the server list, and a missing entry stores null.
        string hash;
        resVersionServer.TryGetValue(filename, out hash);

        if (resVersionLocal.ContainsKey(filename))
        {
            resVersionLocal[filename] = hash;
        }
        else
        {
            resVersionLocal.Add(filename, hash);
        }
    }

    //保存下载资源的版本
    void SaveLocalResVersion()
    {
        // Writes the same "name;hash\n" format that ParseResVersion reads, so the next SyncRes
        // compares against what was saved here.
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> pair in resVersionLocal)
        {
            sb.Append(pair.Key).Append(";").Append(pair.Value).Append("\n");
        }

        byte[] data = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
        FileStream fs = new FileStream(LOCAL_RES_PATH + RES_VERSION_NAME, FileMode.Create);
        fs.Write(data, 0, data.Length);
        fs.Flush();
        fs.Close();
    }

    void ParseResVersion(String content, Dictionary<string, string> dict)
    {
        // The dictionary is cleared first, so a parse fully replaces the earlier contents.
        dict.Clear();
        if (content == null || content.Length == 0)
        {
            return;
        }
        char[] sep = { '\n' };
        string[] lines = content.Split(sep);
        foreach (string line in lines)
        {
            char[] seperator = { ';' };
            string[] strs = line.Split(seperator);
            // Lines without exactly one ';', such as a trailing blank line, are skipped. A
            // duplicate name makes Dictionary.Add throw ArgumentException.
            if (strs != null && strs.Length == 2)
            {
                dict.Add(strs[0], strs[1]);
            }
        }
    }

    /// <summary>
    /// 加载本地 AssetBundle
    /// </summary>
    /// <param name="path">Path.</param>
    public Object Load(string path, bool unload = false)
    {
        // Lookup order is the dynamic cache, then the base cache, then opening the file.
        // LoadAllBases runs first so the bundles in the sibling base folder are in memory. With
        // unload true, the bundle is freed with Unload(false) after mainAsset is taken, which
        // keeps the object, and it is not cached.
        Object item = null;
        if (loadFromAssetBundle)
        {
            string file = path + ".assetbundle";

            LoadAllBases(LOCAL_RES_PATH + file);

            if (loadDynamicAssetBundles.ContainsKey(file))
            {
                item = loadDynamicAssetBundles[file].mainAsset;
            }
            else if (loadBaseAssetBundles.ContainsKey(file))
            {
                item = loadBaseAssetBundles[file].mainAsset;
            }
            else
            {
                AssetBundle assetbundle = AssetBundle.CreateFromFile(LOCAL_RES_PATH + file);

                if (assetbundle != null)
                {
                    item = assetbundle.mainAsset;

                    if (unload) assetbundle.Unload(false);
                    else loadDynamicAssetBundles.Add(file, assetbundle);
                }
                else
                {
                    GlobalFunctions.Log(file);
                }
            }
        }

        // This branch is reached when bundle mode is off or the bundle gave no asset, and it falls
        // back to built-in Resources.
        if (item == null)
        {
            item = UnityEngine.Resources.Load(path);

            if (loadFromAssetBundle)
            {
                Debug.Log("load assetbundle error: " + path);
            }

            if (item == null)
            {
                if (!IgnoreWarning)
                {
                    Debug.LogWarning("[ResMgr.Load]资源加载失败：" + path);
                }
                IgnoreWarning = false;
            }
        }

        return item;
    }

    /// <summary>
    /// Loads a named GameObject out of a bundle, without loading base bundles. The fallback
    /// replaces "all" in the path with name, for example "UI/all" with "Btn" gives "UI/Btn".
    /// </summary>
    public Object Load(string path, string name)
    {
        Object item = null;
        if (loadFromAssetBundle)
        {
            string file = path + ".assetbundle";

            if (loadDynamicAssetBundles.ContainsKey(file))
            {
                item = loadDynamicAssetBundles[file].Load(name, typeof(GameObject));
            }
            else
            {
                AssetBundle assetbundle = AssetBundle.CreateFromFile(LOCAL_RES_PATH + file);

                if (assetbundle != null)
                {
                    item = assetbundle.Load(name, typeof(GameObject));

                    loadDynamicAssetBundles.Add(file, assetbundle);
                }
                else
                {
                    GlobalFunctions.Log(file);
                }
            }
        }

        if (item == null)
        {
            item = UnityEngine.Resources.Load(path.Replace("all", name));

            if (loadFromAssetBundle)
            {
                Debug.Log("load assetbundle error: " + name);
            }
        }

        return item;
    }

    /// <summary>
    /// 仅加载本地资源文件，加载失败返回 null
    /// </summary>
    public T Load<T>(string path, bool unload = false) where T : Object
    {
        // Uses the ".bytes" extension instead of ".assetbundle", loads no base bundles and logs
        // nothing, so callers must handle a null result.
        T item = null;

        if (loadFromAssetBundle)
        {
            string filename = path + ".bytes";

            if (loadDynamicAssetBundles.ContainsKey(filename))
            {
                item = loadDynamicAssetBundles[filename].mainAsset as T;
            }
            else
            {
                var assetbundle = AssetBundle.CreateFromFile(LOCAL_RES_PATH + filename);
                if (assetbundle != null)
                {
                    item = assetbundle.mainAsset as T;
                    if (unload)
                        assetbundle.Unload(false);
                    else
                        loadDynamicAssetBundles.Add(filename, assetbundle);
                }
            }
        }

        if (item == null)
        {
            item = UnityEngine.Resources.Load<T>(path);
        }
        return item;
    }

    public Object LoadAll(string path)
    {
        // Example: "UI/Shop/Item" gives dir "UI/Shop" and fileName "Item", then opens
        // "UI/Shop/all.assetbundle". A path without '/' makes LastIndexOf return -1, and Substring
        // throws.
        String dir = path.Substring(0, path.LastIndexOf("/"));
        String fileName = path.Substring(path.LastIndexOf("/"));
        fileName = fileName.Remove(0, 1);
        Object obj = null;
        AssetBundle assetbundle = AssetBundle.CreateFromFile(LOCAL_RES_PATH + dir + "/all.assetbundle");
        if (assetbundle != null)
        {
            obj = assetbundle.Load(fileName, typeof(GameObject));
            // The bundle is opened and unloaded on every call, never cached. Unload(false) keeps
            // the loaded object alive.
            assetbundle.Unload(false);
        }
        if (obj == null)
        {
            obj = UnityEngine.Resources.Load(path);
        }
        return obj;
    }

    /// <summary>
    /// 加载依赖的 AssetBundle
    /// </summary>
    /// <param name="path"></param>
    void LoadAllBases(string path)
    {
        // path is the bundle's full path. For example ".../Res/ui/shop.assetbundle" loads every
        // *.assetbundle in ".../Res/ui/base".
        string folder = path.Substring(0, path.LastIndexOf("/"));
        folder += "/base";
        if (Directory.Exists(folder))
        {
            string[] files = Directory.GetFiles(folder, "*.assetbundle");
            foreach (string file in files)
            {
                LoadBase(file);
            }
        }
    }

    /// <summary>
    /// 加载 AssetBundle 依赖包（包内不允许有任何的依赖）
    /// </summary>
    /// <param name="path"></param>
    public void LoadBase(string path)
    {
        // Already-loaded bases are skipped by their relative key. Load errors are only logged.
        string key = PathFormat(path);
        if (loadBaseAssetBundles.ContainsKey(key)) return;

        try
        {
            var assetbundle = AssetBundle.CreateFromFile(path);

            if (assetbundle != null) loadBaseAssetBundles.Add(key, assetbundle);
        }
        catch (Exception)
        {
            Debug.LogError("无法加载bundle文件：" + path);
        }
    }

    /// <summary>
    /// Strips the LOCAL_RES_PATH prefix and turns backslashes, which Directory.GetFiles can return,
    /// into '/' so keys match Load's lookups.
    /// </summary>
    string PathFormat(string path)
    {
        path = path.Replace(LOCAL_RES_PATH, string.Empty);
        path = path.Replace("\\", "/");

        return path;
    }

    /// <summary>
    /// 卸载已经加载的display 动态的ab包
    /// </summary>
    public void DestroyLoadAssetBundles(bool unloadAllLoadedObjects)
    {
        // Only dynamic bundles are unloaded here; base bundles stay in loadBaseAssetBundles.
        foreach (KeyValuePair<string, AssetBundle> pair in loadDynamicAssetBundles)
        {
            pair.Value.Unload(unloadAllLoadedObjects);
        }
        loadDynamicAssetBundles.Clear();
    }

    /// <summary>
    /// 获取一个文件夹下的所有文件
    /// </summary>
    /// <param name="directory"></param>
    /// <returns></returns>
    public string[] GetAllPaths(string directory)
    {
        // Returns full paths, prefix included, not the relative form that Load expects.
        return Directory.GetFiles(LOCAL_RES_PATH + directory, "*.assetbundle");
    }

    /// <summary>
    /// 从服务器上下载资源
    /// </summary>
    /// <param name="path">资源的URL</param>
    /// <param name="finishFun">下载完成之后的回调方法</param>
    IEnumerator LoadSeverRes(string path, HandleFinishDownload finishFun)
    {
        WWW www = new WWW(path);

        if (www.error != null)
        {
            GlobalFunctions.Log(www.error);
        }

        yield return www;

        if (finishFun != null)
            finishFun.Invoke(www);
        www.Dispose();
    }

    public delegate void HandleFinishDownload(WWW www);

    /// <summary>
    /// A cached icon is recognised only by the existence of its .png file.
    /// </summary>
    public void LoadGoodIcon(string icon, Action<Texture2D> cb)
    {
        if (!File.Exists(LOCAL_GOOD_ICON_PATH + icon + ".png"))
            StartCoroutine(DownloadImage(icon, cb));
        else
            StartCoroutine(LoadLocalImage(icon, cb));
    }

    IEnumerator DownloadImage(string icon, Action<Texture2D> cb)
    {
        // The file is cached only after a successful download that decodes to a texture. On any
        // failure cb is never called.
        var url = Data.AppCache.GemMallCache.GoodIconPrefix+icon+ ".png";

        Debug.Log("downloading new image: " + url);

        var www = new WWW(url);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }

        var texture = www.texture;
        if (texture == null)
        {
            yield break;
        }

        var bytes = www.bytes;
        var fs = new FileStream( ResMgr.LOCAL_GOOD_ICON_PATH +icon + ".png", FileMode.Create);

        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();

        if ( cb!=null)
            cb(texture);
    }

    //加载本地图片
    IEnumerator LoadLocalImage(string icon, Action<Texture2D> cb)
    {
        // The same cache file is read back through WWW, so the result arrives as a Texture2D.
        var url = "file:///" + LOCAL_GOOD_ICON_PATH + icon + ".png";
        Debug.Log("getting local image:" + url);

        var www = new WWW(url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }

        var texture = www.texture;
        if (texture == null)
        {
            yield break;
        }

        if (cb != null)
            cb(texture);
    }

    public Sprite LoadGemSprite(string spriteName)
    {
        Sprite[] sprites;
        // The sprite sheet loads lazily on the first call. If the sheet is empty, the dictionary
        // stays empty and the load repeats on each call.
        if (spriteDic.Count<=0)
        {
            sprites = Resources.LoadAll<Sprite>("Prefabs/Particle/Misc/dianquan_num");
            var length = sprites.Length;

            Sprite sprite;
            for (int i = 0; i < length; i++)
            {
                sprite = sprites[i];
                spriteDic[sprite.name] = sprite;
            }
        }
        // Example: "5" is looked up as "dianquan_num_5". A missing name returns null.
        spriteName = "dianquan_num_"+spriteName;

        Sprite spRetu;
        spriteDic.TryGetValue(spriteName, out spRetu);
        return spRetu;
    }
}
