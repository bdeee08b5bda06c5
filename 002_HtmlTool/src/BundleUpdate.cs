using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 热更新
/// </summary>
public class BundleUpdate : X_SingletonMonoBehaviour<BundleUpdate>
{
    public static readonly string VERSION_FILE = "bundle_list.txt";
    static Dictionary<string, AssetBundle> abdic = null;
    static AssetBundleManifest abmf = null;
    static string getPath = "";
    static bool isPath = false;
    static bool isInit = false;

    private BundleUpdateJson jdLocalFile;
    private BundleUpdateJson jdServerFile;
    private BundleUpdateJson jdLocalFileUpdating;
    private Dictionary<string, string> LocalBundleVersion;//本地版本
    private Dictionary<string, string> ServerBundleVersion;//服务器版本

    private List<string> NeedDownFiles; //需要下载的bundle
    private List<string> NeedDownSFiles;//需要下载的脚本

    private bool NeedUpdateLocalVersionFile;//需要更新本地版本文件

    public override void Awake()
    {
       base.Awake();
        
        abdic = new Dictionary<string, AssetBundle>();

    }

    private bool isDownLoaded = true;
    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// 版本文件的检查
    /// ab包的下载与版本差异检查
    /// </summary>
    public async void Init(Action<bool> inited_S = null, Action<bool> inited = null, Action<float> initing = null)
    {

        LocalBundleVersion = new Dictionary<string, string>();//本地版本
        ServerBundleVersion = new Dictionary<string, string>();//服务器版本

        NeedDownFiles = new List<string>(); 
        NeedDownSFiles = new List<string>();
        var tmpLocalVersion = "";
        if (File.Exists(UrlUtil.LOCAL_PATH + VERSION_FILE))
        {
            tmpLocalVersion = BundleSys.ReadTextFile(UrlUtil.LOCAL_PATH + VERSION_FILE, true);
        }
        if (!tmpLocalVersion.IsValid())
        {
            await BundleUpdate.DownDataFile(UrlUtil.LOCAL_URL + VERSION_FILE, (data) =>
            {
                tmpLocalVersion = BundleSys.DataEnDes(data, false);
            },null);
           
        }
       
        if (!tmpLocalVersion.IsValid())
        {
            isPath = true;
            inited_S?.Invoke(false);
            inited?.Invoke(false);
            initing?.Invoke(1);
        }
        else
        {
           
           
            initing?.Invoke(0.02f);
            ParseVersionFile(tmpLocalVersion, ref LocalBundleVersion, 0);

            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                string tmpServerVersion = "";
                await BundleUpdate.DownDataFile(UrlUtil.SERVER_RES + VERSION_FILE, (data) =>
                {
                    initing?.Invoke(0.1f);
                    tmpServerVersion = BundleSys.DataEnDes(data, false);
                    if (tmpServerVersion.IsValid())
                    {
                        ParseVersionFile(tmpServerVersion, ref ServerBundleVersion, 1);

                        CompareVersion();
                        jdLocalFileUpdating.updated = false;
                        UpdateLocalVersionFile();

                        isDownLoaded = true;

                        DownLoadRes();
                    }
                },null);
               
                
                await AwaitInit(inited_S, initing);

                inited_S?.Invoke(true);
                inited?.Invoke(true);
            }
            else
            {
                inited_S?.Invoke(false);
                inited?.Invoke(false);
                initing?.Invoke(1);
            }
        }
    }
    IEnumerator AwaitInit(Action<bool> inited_S = null, Action<float> initing = null)
    {
        int tNeedCount = NeedDownFiles.Count + NeedDownSFiles.Count;
        int tCount = tNeedCount;
        if (tNeedCount==0)
        {
            inited_S?.Invoke(true);
            initing?.Invoke(1);
        }

        bool bCount = false;
        while (NeedDownFiles.Count + NeedDownSFiles.Count > 0)
        {
            if (NeedDownSFiles.Count == 0 && !bCount)
            {
                inited_S?.Invoke(true);
                bCount = true;
            }
            int iNCount = NeedDownFiles.Count + NeedDownSFiles.Count;
            if (tCount != iNCount)
            {
                var v = (0.90f * (tNeedCount - iNCount) / tNeedCount) + 0.1f;
                initing?.Invoke(v);
                tCount = iNCount;
            }
            yield return null;
        }
        // The loop ends once the last file has been saved; the bar then goes to the end.
        if (tNeedCount > 0) { initing?.Invoke(1); }
        
        StopCoroutine(AwaitInit(inited_S, initing));
    }
    /// <summary>
    /// 下载bundle包
    /// </summary>
    private void DownLoadRes()
    {
        if (NeedDownFiles.Count + NeedDownSFiles.Count == 0)
        {
            jdLocalFileUpdating.id = jdServerFile.id;
            jdLocalFileUpdating.mainfest = jdServerFile.mainfest;
            jdLocalFileUpdating.version_android = jdServerFile.version_android;
            if (isDownLoaded)
            {
                jdLocalFileUpdating.updated = true;
                isPath = false;
                UpdateLocalVersionFile();
            }
            return;
        }

        string file = "";
        bool isSF = true;
        if (NeedDownSFiles.Count > 0)
        {
            file = NeedDownSFiles[0];
        }
        else
        {
            file = NeedDownFiles[0];
            isSF = false;
        }
        // 文件存好（或放弃）后才从列表里去掉，AwaitInit 据此等到下载完
        var url = UrlUtil.SERVER_RES_URL + file;
        var saveP = UrlUtil.LOCAL_RES_PATH + file;
        if (isSF)
        {
            url = UrlUtil.SERVER_RES_DLL + file;
            saveP = UrlUtil.LOCAL_PATH_DATA + file;
            if (file.Contains(".bin"))
            {
                saveP = UrlUtil.LOCAL_PATH_DATA + file.Replace(".bin", ".pdb");
            }
        }
        var saveBase = isSF ? UrlUtil.LOCAL_PATH_DATA : UrlUtil.LOCAL_RES_PATH;
        if (!IsUnderFolder(saveBase, saveP))
        {
            isDownLoaded = false;
            (isSF ? NeedDownSFiles : NeedDownFiles).RemoveAt(0);
            DownLoadRes();
            return;
        }
        StartCoroutine(DownDataFile(url, null, (b) =>
        {
            if (File.Exists(saveP))
            {
                var md5 = BundleSys.GetMD5HashFromFile(saveP);
                if (!isSF)
                {
                    if (ServerBundleVersion.ContainsKey(file) && ServerBundleVersion[file] == md5)
                    {
                        if (jdLocalFileUpdating.androidres == null)
                        {
                            jdLocalFileUpdating.androidres = new Dictionary<string, string>();
                        }
                        if (jdLocalFileUpdating.androidres.ContainsKey(file))
                        {
                            jdLocalFileUpdating.androidres[file] = md5;
                        }
                        else
                        {
                            jdLocalFileUpdating.androidres.Add(file, md5);
                        }
                         UpdateLocalVersionFile();
                    }
                    else
                    {
                      
                        isDownLoaded = false;
                    }
                }
                else
                {
                    if (jdServerFile.scripts_android.ContainsKey(file) && jdServerFile.scripts_android[file] == md5)
                    {
                        if (jdLocalFileUpdating.scripts_android == null)
                        {
                            jdLocalFileUpdating.scripts_android = new Dictionary<string, string>();
                        }
                        if (jdLocalFileUpdating.scripts_android.ContainsKey(file))
                        {
                            jdLocalFileUpdating.scripts_android[file] = md5;
                        }
                        else
                        {
                            jdLocalFileUpdating.scripts_android.Add(file, md5);
                        }
                        UpdateLocalVersionFile();
                    }
                    else
                    {
                   
                        isDownLoaded = false;
                    }
                }
            }
            else
            {
              
                isDownLoaded = false;
            }
            (isSF ? NeedDownSFiles : NeedDownFiles).RemoveAt(0);
            DownLoadRes();
        }, true, saveP));
    }



    private static bool IsUnderFolder(string folder, string path)
    {
        try
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
            return full.StartsWith(root, StringComparison.Ordinal);
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// 更新本地版本信息
    /// </summary>
    private void UpdateLocalVersionFile()
    {
        if (NeedUpdateLocalVersionFile)
        {
            if (!Directory.Exists(UrlUtil.LOCAL_PATH))
            {
                Directory.CreateDirectory(UrlUtil.LOCAL_PATH);
            }
            string jsonLocal = Newtonsoft.Json.JsonConvert.SerializeObject(jdLocalFileUpdating);
            BundleSys.WriteTextFile(UrlUtil.LOCAL_PATH + VERSION_FILE, jsonLocal, true);
        }
    }

    #region 资源比较
    /// <summary>
    /// 比较客户端与服务端版本
    ///     比较ab包，有新的直接加更新列表
    /// </summary>
    private void CompareVersion()
    {
        string clientVersion = "";
        string serverVersion = "";
        if (jdLocalFile != null)
        {
            clientVersion = jdLocalFile.version_android;
        }
        if (jdServerFile != null)
        {
            serverVersion = jdServerFile.version_android;
        }
        if (!BundleSys.CompareVersion(clientVersion, serverVersion, 1)) return;
        if (BundleSys.CompareVersion(clientVersion, serverVersion, -1)) return;

        if (jdServerFile.scripts_android != null)
        {
            CheckRes(jdLocalFile.scripts_android, jdServerFile.scripts_android, ref NeedDownSFiles);
        }
        CheckRes(LocalBundleVersion, ServerBundleVersion, ref NeedDownFiles);
        NeedUpdateLocalVersionFile = NeedDownFiles.Count > 0 || NeedDownSFiles.Count > 0;
    }

    private void CheckRes(Dictionary<string, string> local, Dictionary<string, string> sever, ref List<string> update)
    {
        foreach (var iR in sever)
        {
            var key = iR.Key;
            var md5 = iR.Value;
            if (local == null || !local.ContainsKey(key))
            {//本地不包含服务器的文件，添加到更新列表中
                update.Add(key);
                continue;
            }
            //文件MD5相同就不下载
            string val;
            local.TryGetValue(key, out val);

            if (!md5.Equals(val))
            {
                update.Add(key);
            }
        }
    }

    #endregion



    /// <summary>
    ///解析版本文件
    /// </summary>
    /// <param name="content"></param>
    /// <param name="dict"></param>
    /// <param name="flag"></param>
    private void ParseVersionFile(string content, ref Dictionary<string, string> dict, int flag)
    {

        if (content == null || content.Length == 0) return;

        BundleUpdateJson jd = null;
        try
        {

            jd = Newtonsoft.Json.JsonConvert.DeserializeObject<BundleUpdateJson>(content);
            dict = jd.androidres;
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            return;
        }
        if (flag == 0)
        {
            jdLocalFile = jd;
            jdLocalFileUpdating = jd;
        }
        else if (flag == 1)
        {
            jdServerFile = jd;
        }
    }


    /// <summary>
    /// 加载已经打包好的ui资源
    /// </summary>
    /// <param name="name"></param>
    /// <param name="unload"></param>
    /// <param name="around"></param>
    /// <param name="action"></param>
    public async static void LoadAsync(string name, bool unload = false, bool around = false, Action<GameObject> action = null)
    {
        await BundleUpdate.LoadAsyncIE(name, unload, around, action);
    }
    /// <summary>
    /// 场景bundle依赖按顺序加载
    /// </summary>
    /// <param name="names"></param>
    /// <param name="unload"></param>
    /// <param name="around"></param>
    /// <param name="action"></param>
    public async static void LoadAsyncSuccessively(List<string> names, bool unload = false, bool around = false, Action action = null)
    {
        foreach (var item in names)
        {
            await LoadAsyncIE(item, unload, around, null);
        }
        action?.Invoke();
    }

    /// <summary>
    /// 从Resources下加载预制对象 加载.unity3d的ab包
    /// </summary>
    /// <param name="name"></param>
    /// <param name="unload"></param>
    /// <param name="around"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    private static IEnumerator LoadAsyncIE(string name, bool unload, bool around, Action<GameObject> action, Action<bool> ok =null)
    {
        string path = UrlUtil.LOCAL_RES_PATH;
        if (!File.Exists(path + name))
        {
            string key = Path.GetFileNameWithoutExtension(name);
            ResourceRequest resq = Resources.LoadAsync<GameObject>("Prefab/" + key);
            yield return resq;
            if (resq != null && resq.isDone && resq.asset != null)
            {
                var obj = Instantiate(resq.asset as GameObject);
                if (around)
                {
                    obj.transform.SetAsFirstSibling();
                }
                else
                {
                    obj.transform.SetAsLastSibling();
                }
                obj.name = key;
                action?.Invoke(obj);
                ok?.Invoke(true);
            }
            else
            {
                Debug.LogError("没有找到这个窗口的预制对象，请将预制件放在Resources/Prefab/目录下");
                action?.Invoke(null);
                ok?.Invoke(false);
            }
        }
        else
        {
            if (abmf == null)
            {
                string f = "ios.bin";
#if UNITY_ANDROID
                f = "android.bin";
#endif
                AssetBundleCreateRequest abq = AssetBundle.LoadFromFileAsync(path + f);
                yield return abq;
                if (abmf == null && abq.assetBundle != null)
                {
                    abmf = abq.assetBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");

                    abq.assetBundle.Unload(false);
                }
                abq = null;
            }

            // 依赖包要等主包的物体建好后才卸载，不然会出现MISSING
            var deps = new List<AssetBundle>();
            if (abmf)
            {
                string[] names = abmf.GetAllDependencies(name);
                foreach (var n in names)
                {
                    if (abdic.ContainsKey(n))
                    {
                        continue;
                    }
                    AssetBundleCreateRequest abq = AssetBundle.LoadFromFileAsync(path + n);
                    yield return abq;
                    if (abq.assetBundle != null)
                    {
                        if (unload)
                        {
                            deps.Add(abq.assetBundle);
                        }
                        else
                        {
                            if (!abdic.ContainsKey(n))
                            {
                                abdic.Add(n, abq.assetBundle);
                            }
                        }
                    }
                    abq = null;
                }
            }

            AssetBundle assetBundle = null;
            if (!abdic.ContainsKey(name))
            {
                //先载入依赖，不然会出现MISSING
                AssetBundleCreateRequest abq = AssetBundle.LoadFromFileAsync(path + name);

                yield return abq;
                assetBundle = abq.assetBundle;
                if (!unload && !abdic.ContainsKey(name))
                {
                    abdic.Add(name, assetBundle);
                }
                abq = null;
            }
            else
            {
                assetBundle = abdic[name];
            }
            if (assetBundle != null)
            {
                string n = Path.GetFileNameWithoutExtension(name);
                GameObject obj = assetBundle.LoadAsset<GameObject>(n);
                if (obj != null)
                {
                    GameObject obj2 = Instantiate(obj);
                    if (around)
                    {
                        obj2.transform.SetAsFirstSibling();
                    }
                    else
                    {
                        obj2.transform.SetAsLastSibling();
                    }
                    obj2.name = n;
                    action?.Invoke(obj2);
                    ok?.Invoke(true);
                    yield return obj2;
                }
                else
                {
                    Debug.Log(n + "   no inst");
                    ok?.Invoke(false);
                }


                if (unload)
                {
                    assetBundle.Unload(false);
                    abdic.Remove(name);
                }
                Resources.UnloadUnusedAssets();
            }
            else
            {
                action?.Invoke(null);
                ok?.Invoke(false);
            }
            deps.ForEach(d => d.Unload(false));
        }
    }

    /// <summary>
    /// 加载已经打包好的ui资源
    /// </summary>
    /// <param name="name"></param>
    /// <param name="unload"></param>
    /// <param name="around"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    private static  IEnumerator LoadAsyncDesIE(string name, bool unload, bool around, Action<GameObject> action,bool isDes)
    {
        string path = UrlUtil.LOCAL_RES_PATH;
        if (!File.Exists(path + name))
        {
            action?.Invoke(null);
            yield break;
        }
        if (abmf == null)
        {
            string f = "ios.bin";
#if UNITY_ANDROID
            f = "android.bin";
#endif
            yield return LoadAssetBundleIE(path + f, (data) =>
            {
                if (data != null)
                {
                    abmf = data.LoadAsset<AssetBundleManifest>("AssetBundleManifest");

                    data.Unload(false);
                }
            },isDes);
        }

        // 依赖包要等主包的物体建好后才卸载
        var deps = new List<AssetBundle>();
        if (abmf)
        {
            string[] names = abmf.GetAllDependencies(name);
            foreach (var n in names)
            {
                if (abdic.ContainsKey(n))
                {
                    continue;
                }
                yield return LoadAssetBundleIE(path + n, (_ab) =>
                {
                    if (_ab != null)
                    {
                        if (unload)
                        {
                            deps.Add(_ab);
                        }
                        else
                        {
                            if (!abdic.ContainsKey(n))
                            {
                                abdic.Add(n, _ab);
                            }
                        }
                    }
                },isDes);

            }
        }

        if (!abdic.ContainsKey(name))
        {
            yield return LoadAssetBundleIE(path + name, (_ab) =>
            {
                if (_ab != null)
                {
                    GameObject obj = InitObj(_ab, name, around);
                    action?.Invoke(obj);
                    obj = null;
                    if (unload)
                    {
                        _ab.Unload(false);
                        _ab = null;
                    }
                    else
                    {
                        if (!unload && !abdic.ContainsKey(name))
                        {
                            abdic.Add(name, _ab);
                        }
                    }

                    Resources.UnloadUnusedAssets();
                }
                else
                {
                    action?.Invoke(null);
                }
            }, isDes);
        }
        else
        {
            GameObject obj = InitObj(abdic[name],name, around);
            action?.Invoke(obj);
            obj = null;
        }
        deps.ForEach(d => d.Unload(false));
    }
 
    private static GameObject InitObj(AssetBundle ab, string name, bool around = false)
    {
        string n = Path.GetFileNameWithoutExtension(name);
        GameObject obj = ab.LoadAsset<GameObject>(n);

        if (obj != null)
        {
            GameObject obj2 = Instantiate(obj);
            
            if (around)
            {
               
                obj2.transform.SetAsFirstSibling();
            }
            else
            {
                obj2.transform.SetAsLastSibling();
            }
            obj2.name = n;
            return obj2;
        }
        return null;
    }
    private static IEnumerator LoadAssetBundleIE(string url, Action<AssetBundle> callback1 = null, bool enDes = true)
    {
        byte[] data = File.ReadAllBytes(url);
        AssetBundleCreateRequest abq = null;
        if (enDes)
        {
            abq = AssetBundle.LoadFromMemoryAsync(BundleSys.DesDeFile(data));
        }
        else
        {

            abq = AssetBundle.LoadFromMemoryAsync(data);
        }
        yield return abq;
        callback1?.Invoke(abq.assetBundle);
        abq = null;
    }

    static bool CheckValidationResult(System.Object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
    {
        return errors == System.Net.Security.SslPolicyErrors.None;
    }
    public static IEnumerator DownDataFile(string url, Action<byte[]> callback,Action<bool> callback1 = null,  bool isSave = false, string savePath = "")
    {
        System.Net.ServicePointManager.ServerCertificateValidationCallback = CheckValidationResult;
        using (var webRequest = UnityWebRequest.Get(url))
        {
            if (isSave)
            {
                try
                {
                    webRequest.downloadHandler = new DownloadHandlerFile(savePath);
                }
                catch
                {
                    Debug.Log("Not Save:" + url);
                }
            }
            // Request and wait for the desired page.
            yield return webRequest.SendWebRequest();

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                callback?.Invoke(null);
                callback1?.Invoke(false);
                GameObjectEx.Debug(webRequest.error);
            }
            else
            {
                callback?.Invoke(webRequest.downloadHandler.data);
                callback1?.Invoke(true);
            }
            webRequest.Dispose();
        }
    }
}
