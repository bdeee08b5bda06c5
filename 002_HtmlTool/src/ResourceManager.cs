/*
 * Syncs three server tables into a local SQLite database and loads asset bundles from the local
 * goods directory. UpdateData checks the network and, on the first run only, creates the tables.
 * UpdateTables then posts the last stored version time. GetTablesCallback parses the reply, writes
 * it in one transaction through WriteToSql, signals the caller and only then stores the new time.
 * Initialize must run before any bundle load, since it creates the bundle cache and reads the
 * manifest used for dependencies. Start launches a coroutine that runs queued single-table writes
 * one at a time.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;

public class ResourceManager : X_SingletonMonoBehaviour<ResourceManager>
{
    /// <summary>
    /// Read by Initialize; while it is null, LoadDependencies returns at once and bundles load
    /// without their dependencies.
    /// </summary>
    private AssetBundleManifest manifest;
    AssetBundle shared;
    AssetBundle assetbundle;
    /// <summary>
    /// Cache keyed by bundle name with the ".unity3d" suffix. It is created at the top of
    /// Initialize, even when the manifest file is missing.
    /// </summary>
    Dictionary<string, AssetBundle> bundles;
    float currentpersent;
    float totalpersent;

    /// <summary>
    /// Variant preference order for RemapVariantName, lower index preferred. With the empty array
    /// as declared, IndexOf returns -1 for every name, so names pass through unchanged.
    /// </summary>
    string[] m_Variants = new string[] { };

    /// <summary>
    /// Queue of pending write coroutines: WriteTb&lt;T&gt;(list) appends and WriteTbIEs takes from
    /// the front.
    /// </summary>
    List<IEnumerator> ws = new List<IEnumerator>();
    void Start()
    {
        // Started once, so the queue is drained for as long as this component lives.
        StartCoroutine(WriteTbIEs());
    }

    /// <summary>
    /// Any exception from table creation propagates to UpdateData, which then reports -1 and skips
    /// the sync.
    /// </summary>
    void InitSqlTables()
    {
        GUIConsole.Instance.HandleLog("create sql table  start time..." + DateTime.Now, "", LogType.Assert);

        SqliteOPBase sqlite = new SqliteOPBase(true);

        GUIConsole.Instance.HandleLog("create sql database end..." + DateTime.Now, "", LogType.Assert);

        sqlite.CreatTable<model_category>();
        sqlite.CreatTable<model_goods>();
        sqlite.CreatTable<model_client_conf>();

        sqlite.CreatTable<kanjiacaset>();

        sqlite.CreatTable<kanjiamest>();
        sqlite.CreatTable<ralviliomest>();

        sqlite.CreatTable<ralviliocat>();

        sqlite.CreatTable<shjarticlet>();

        sqlite.CreatTable<authorccaset>();

        sqlite.CreatTable<authorcompany>();
        sqlite._connection.Close();

        GUIConsole.Instance.HandleLog("create sql table end..." + DateTime.Now, "", LogType.Assert);
    }
    /// <summary>
    /// With no network, or when creating the tables fails, the callback gets -1 and nothing else
    /// happens. Tables are created only while lastUpdateVersionTime is still 0, which is the first
    /// run.
    /// </summary>
    public void UpdateData(System.Action<float> action = null)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("没有网络，连接网络重试！");
            if (action != null)
            {
                action(-1);
            }
            return;
        }

        try
        {
            // Zero means no sync has been stored, because GetTablesCallback writes the time only
            // after the rows are saved. Creation is therefore retried on each launch until a sync
            // succeeds.
            if(UserDataMgr.PlayerMemory.lastUpdateVersionTime == 0)
            {
                InitSqlTables();
            }
           
        }
        catch
        {
            if (action!=null)
            {
                action(-1);
            }
            // 表没建成就不同步：不记同步时间，下次启动再建
            return;
        }

        GUIConsole.Instance.HandleLog("session table list   start ..." + DateTime.Now, "", LogType.Assert);
        // The post is asynchronous, so the result reaches the action later through
        // GetTablesCallback.
        UpdateTables(action);
    }
    /// <summary>
    /// When the code is not 200, or deserialising or writing fails, the callback gets -1 and the
    /// stored version time stays, so the rows are asked again. Otherwise it advances.
    /// </summary>
    void GetTablesCallback(object obj, Action<float> action)
    {
        // No response body: report failure and leave the stored time unchanged.
        if (obj == null)
        {
            if (action!=null)
            {
                action(-1);
            }
            return;
        }
        try
        {
            GUIConsole.Instance.HandleLog("=========start deserialobj..." + DateTime.Now, "", LogType.Assert);
            var packet = JsonConvert.DeserializeObject<HTTPPacketAck<JHTablesList.AckData>>(obj.ToString());
            GUIConsole.Instance.HandleLog("=========end deserialobj..." + DateTime.Now, "", LogType.Assert);

            // Any code other than 200 leaves the database untouched.
            if (packet.code == 200)
            {
                WriteToSql(packet.data);
            }
            else
            {
                if (action != null)
                {
                    action(-1);
                }
                return;
            }

            if (action!=null)
            {
                // 1.5 is the success value, distinct from -1 for failure. It is sent before the
                // new time is stored below.
                action(1.5f);
            }
        }catch
        {
            if (action != null)
            {
                action(-1);
            }
            return;
        }

        // The fields are changed on a local value, and the whole value is assigned back through
        // the UserDataMgr.PlayerMemory setter at the end.
        var playerMemory = UserDataMgr.PlayerMemory;

        // UpdateTables sends this time with each table name on the next sync.
        playerMemory.lastUpdateVersionTime = Util.GetTime();
        playerMemory.IsFirstLoadSql = false;

        UserDataMgr.PlayerMemory = playerMemory;

    }
    /// <summary>
    /// If an insert throws, Commit and Close are skipped and the exception reaches
    /// GetTablesCallback's catch, which reports -1.
    /// </summary>
    public void WriteToSql(JHTablesList.AckData dataList)
    {
        GUIConsole.Instance.HandleLog("write start..." + DateTime.Now, "", LogType.Assert);

        SqliteOPBase sqlite = new SqliteOPBase(true);
        // One transaction covers all three lists, so they are committed together rather than row
        // by row.
        sqlite._connection.BeginTransaction();

        WriteTb<model_category>(sqlite, dataList.category);
        WriteTb<model_goods>(sqlite, dataList.goods);
        WriteTb<model_client_conf>(sqlite, dataList.client_conf);
        sqlite._connection.Commit();
        sqlite._connection.Close();

        GUIConsole.Instance.HandleLog("write end...  "+ sqlite._connection.DatabasePath + "    " + DateTime.Now, "", LogType.Assert);

    }


    /// <summary>
    /// This only queues the write; it runs later on the WriteTbIEs coroutine.
    /// </summary>
    public void WriteTb<T>(List<T> list)
    {
        ws.Add(WriteTbIE(list));
    }


    /// <summary>
    /// Waiting on StartCoroutine means the next queued write starts only after the current one
    /// finishes. The entry stays at index 0 while it runs, so writes added meanwhile line up behind
    /// it.
    /// </summary>
    public IEnumerator WriteTbIEs()
    {
        while (true)
        {
            if (ws.Count > 0)
            {
                yield return StartCoroutine(ws[0]);
                ws.RemoveAt(0);
            }
            yield return null;
        }
    }

    public IEnumerator WriteTbIE<T>(List<T> list)
    {
        // Defers the write by one frame.
        yield return null;
        // WriteTbDo runs synchronously when the iterator resumes; yielding its bool only waits one
        // more frame.
        yield return WriteTbDo<T>(list);
        yield break;
    }


    /// <summary>
    /// Returns true in every case, because exceptions from both attempts are caught here.
    /// </summary>
    public bool WriteTbDo<T>(List<T> list)
    {
        var sqlite = new SqliteOPBase(true);
        try
        {
            sqlite._connection.BeginTransaction();
            WriteTb<T>(sqlite, list);
            sqlite._connection.Commit();
        }
        catch
        {
            try
            {
                // 关掉开着事务的连接（未提交的写入随之回滚），再换新连接
                sqlite._connection.Close();
                sqlite = new SqliteOPBase(true);
                // Second attempt, through CreatTable with the list; an exception from it is
                // ignored.
                sqlite.CreatTable<T>(list);
            }
            catch
            {
            }
        }
        // Closes whichever connection is current: the original after a commit, or the replacement
        // after a failure.
        sqlite._connection.Close();

        GUIConsole.Instance.HandleLog("WriteTb " + list.Count + "              " + DateTime.Now, "", LogType.Assert);

        return true;
    }

    /// <summary>
    /// InsertOrReplace overwrites a row whose primary key already exists, so syncing the same rows
    /// again does not add duplicates. A null or empty list returns before logging.
    /// </summary>
    public void WriteTb<T>(SqliteOPBase sqlite, List<T> list)
    {
        if (list == null || list.Count == 0)
            return;

        foreach (var item in list)
        {
            sqlite._connection.InsertOrReplace(item);
        }

        GUIConsole.Instance.HandleLog("write " + list.Count + "              " + DateTime.Now, "", LogType.Assert);
    }

    /// <summary>
    /// Single-table variant. Only the first element is read, and a null leaves the stored version
    /// unchanged.
    /// </summary>
    void GetCategoryTableCallback(List<object> str)
    {
        if (str[0] == null)
        {
            return;
        }

        var packet = JsonConvert.DeserializeObject<HTTPPacketAck< List<model_category>>>(str[ 0].ToString());

        if ( packet.code == 200)
        {

            var playerMemory = UserDataMgr.PlayerMemory;
         
            WriteTableToSql<model_category>(packet.data);
            playerMemory.lastCategoryTableVersion = (int)Util.GetTime();
            UserDataMgr.PlayerMemory = playerMemory;
        }
    }

    void GetGoodsTableCallback(List<object> str)
    {
        if (str[0] == null)
        {
            return;
        }

        var packet = JsonConvert.DeserializeObject<HTTPPacketAck<List<model_goods>>>(str[0].ToString());

        if (packet.code == 200)
        {
            var playerMemory = UserDataMgr.PlayerMemory;

            WriteTableToSql<model_goods>(packet.data);
            playerMemory.lastGoodsTableVersion = (int)Util.GetTime();

            UserDataMgr.PlayerMemory = playerMemory;
        }
    }



    /// <summary>
    /// No transaction is opened here, so each insert is committed on its own.
    /// </summary>
    void WriteTableToSql<T>(List<T> list)
    {
        if (list == null || list.Count == 0)
            return;

        SqliteOPBase sqlite = new SqliteOPBase( true);

        foreach (var item in list)
        {
            sqlite._connection.InsertOrReplace(item);
        }
        sqlite._connection.Close();
    }

    public void UpdateTables(System.Action<float> action)
    {
        try
        {
            // Zero on the first run.
            var time = UserDataMgr.PlayerMemory.lastUpdateVersionTime;

            Debugger.Log("===================" + time);
            GUIConsole.Instance.HandleLog("last version time..." + time, "", LogType.Assert);


            // The table names match the three lists that WriteToSql writes from the reply, and
            // each one is sent with the same version time.
            var tables = new JHTablesList.JsonClass
            {
                tables = {
                        new JHTablesList.TableClass(  "category",    time),
                        new JHTablesList.TableClass(  "goods",       time),
                        new JHTablesList.TableClass(  "client_conf", time)
                    }
            };

            var jsonMessage = JsonConvert.SerializeObject(tables);

            Dictionary<string, string> headers = new Dictionary<string, string>();

            Debug.Log(jsonMessage);

            headers.Add("AppVersion", AppConst.Version);

            // The action is handed to LoadPost directly and is also captured for the completion
            // callback.
            NetMgr.Instance.LoadPost(AppConst.URL + "/tables/list", jsonMessage, headers, action, e => { GetTablesCallback(e, action); });
        }
        catch
        {
            // Only exceptions raised while building or sending the request land here; reply errors
            // go through GetTablesCallback.
            if (action != null)
            {
                action(-1);
            }
        }
    }



    public void Initialize()
    {
        var bytes = (byte[])null;
        var path = string.Empty;

        bundles = new Dictionary<string, AssetBundle>();

        path = Util.GetDirectory(Util.Directory_Goods, "common") + "AssetBundle";

        // A missing manifest file leaves manifest null, so later loads skip dependencies.
        if (!File.Exists(path))
            return;

        bytes = File.ReadAllBytes(path);

        this.assetbundle = AssetBundle.LoadFromMemory(bytes);

        manifest = this.assetbundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
    }

    public T LoadAsset<T>(string abname, string assetname, string path = "") where T : UnityEngine.Object
    {
        // Lowercased so the cache key matches the one LoadPrefab produces; direct LoadAssetBundle
        // calls are not lowercased.
        abname = abname.ToLower();
        return LoadAssetBundle(abname, path).LoadAsset<T>(assetname);
    }


    /// <summary>
    /// Assets that load as null are skipped, so the result can be shorter than assetNames and its
    /// indices may not line up with it.
    /// </summary>
    public List<UnityEngine.Object> LoadPrefab(string abName, string[] assetNames)
    {
        abName = abName.ToLower();
        var list = new List<UnityEngine.Object>();
        for (int i = 0; i < assetNames.Length; i++)
        {
            UnityEngine.Object obj = LoadAsset<UnityEngine.Object>(abName, assetNames[i], "");
            if (obj != null)
            {
                list.Add(obj);
            }
        }
        return list;
    }



    /// <summary>
    /// Loads the asset bundle.
    /// </summary>
    /// <returns>The asset bundle.</returns>
    /// <param name="abname">Abname.</param>
    /// <param name="path">Path.</param>
    public AssetBundle LoadAssetBundle(string abname, string path = "")
    {
        // "ui" becomes "ui.unity3d", so both spellings share one cache entry.
        if (!abname.EndsWith(".unity3d"))
        {
            abname = abname + ".unity3d";
        }

        AssetBundle bundle = null;
        if (!bundles.ContainsKey(abname))
        {
            var uri = Util.GetDirectory(Util.Directory_Goods, "common") + path + abname;

            Debugger.Log("LoadFile::>> " + uri);

            // Dependencies load before the bundle itself, each through LoadAssetBundle, so ones
            // already cached are not read again.
            LoadDependencies(abname);

            // If reading the file throws, nothing is cached and the next call tries again.
            bundle = AssetBundle.LoadFromMemory(File.ReadAllBytes(uri));

            bundles.Add(abname, bundle);
        }
        else
        {
            bundles.TryGetValue(abname, out bundle);
        }

        return bundle;
    }

    void LoadDependencies(string name)
    {
        if (manifest == null)
        {
            return;
        }
        var dependencies = manifest.GetAllDependencies(name);

        if (dependencies.Length == 0)
        {
            return;
        }

        for (int i = 0; i < dependencies.Length; i++)
        {
            dependencies[i] = RemapVariantName(dependencies[i]);
        }

        // Load all dependencies.
        for (int i = 0; i < dependencies.Length; i++)
        {
            LoadAssetBundle(dependencies[i], "");
        }
    }

    /// <summary>
    /// Picks the variant of a bundle by matching the text before the first dot. For example, with
    /// m_Variants {"sd","hd"} and bundles "tex.hd" and "tex.sd", "tex.hd" maps to "tex.sd" because
    /// "sd" has the lower index.
    /// </summary>
    string RemapVariantName(string assetBundleName)
    {
        string[] bundlesWithVariant = manifest.GetAllAssetBundlesWithVariant();
        if (Array.IndexOf(bundlesWithVariant, assetBundleName) < 0)
            return assetBundleName;

        string[] split = assetBundleName.Split('.');

        int bestFit = int.MaxValue;
        int previdx = -1;

        for (int i = 0; i < bundlesWithVariant.Length; i++)
        {
            var map = bundlesWithVariant[i];
            var mapt = map.Split('.');
            if (mapt[0] != split[0])
                continue;

            int curidx = Array.IndexOf(m_Variants, mapt[1]);

            if (curidx != -1 && curidx < bestFit)
            {
                bestFit = curidx;
                previdx = i;
            }
        }

        if (previdx != -1)
            return bundlesWithVariant[previdx];
        else
            return assetBundleName;
    }


    void OnDestroy()
    {
        // Unload(true) also destroys the objects loaded from that bundle.
        if (shared != null) shared.Unload(true);
        if (manifest != null) manifest = null;
    }

    /// <summary>
    /// Instances the gameobject.
    /// </summary>
    /// <param name="prefab">Prefab.</param>
    public GameObject InstanceGameobject(GameObject prefab)
    {
        return Instantiate(prefab) as GameObject;
    }

    public void UpLoadAsset(bool ifsirst = false)
    {
    }

    /// <summary>
    /// Only the first element is inspected; a null logs a message and returns.
    /// </summary>
    void DoCheckAsstOnly(List<object> str)
    {
        if (str[0] == null)
        {
            Debugger.Log("消息错误，返回");
            return;
        }

        Debugger.Log(str[0].ToString());
    }
    void DoCheckAsst(List<object> str)
    {
        if (str[0] == null)
        {
            Debugger.Log("消息错误，返回");
            return;
        }
    }

    void DoDownTableUpdateddata(List<object> obj)
    {
    }
}
