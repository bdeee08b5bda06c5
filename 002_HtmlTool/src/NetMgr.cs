/*
 * Acts as the network entry point and works in two groups. The first wraps request coroutines from
 * httPItemX and imageLoad in TaskX objects. The second fetches paged listings and detail records
 * from a JSON API and falls back to the local database. Each fetch method checks reachability
 * first; when offline it reads from X_SqlMgr and calls back immediately. When online it loads
 * text, unwraps a GetedHttp envelope and deserializes its data field. Any exception switches to
 * the same local read. Only a successful network parse is written back through
 * ResourceManager.WriteTb.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

public class NetMgr : SingletonMonoBehaviour<NetMgr>
{
    /// <summary>
    /// Shared loader instances reused by every request wrapper below.
    /// </summary>
    HttPItemX httPItemX = new HttPItemX();
    ImageLoad imageLoad = new ImageLoad();

    //http传输
    #region
    public void LoadPost(string url, Dictionary<string, object> param, Action<object> callback)
    {
        // This overload forwards null for the headers.
        TaskX task = new TaskX(httPItemX.LoadPost(url, param, null, callback), true);
    }

    public void LoadPost(string url, Dictionary<string, object> param, Dictionary<string, string> header, Action<object> callback)
    {
        TaskX task = new TaskX(httPItemX.LoadPost(url, param, header, callback), true);
    }

    public void LoadPost(string url, string data, Dictionary<string, string> header, Action<float> processCallback, Action<object> callback)
    {
        TaskX task = new TaskX(httPItemX.LoadPost(url, data, header, processCallback, callback), true);
    }

    /// <summary>
    /// Awaits the loader directly instead of wrapping it in TaskX. Being async void, it cannot be
    /// awaited by the caller.
    /// </summary>
    public async void LoadPost_Async(string url, string data, Dictionary<string, string> header, Action<float> processCallback, Action<object> callback)
    {
        await httPItemX.LoadPost(url, data, header, processCallback, callback);
    }

    public void LoadTxt(string url, Action<object> callback)
    {
        TaskX task = new TaskX(httPItemX.LoadTxtFile(url, callback), true);
    }

    public void DownloadData(string url, string savePath, Action<float> processCallback, Action<bool> callback, Action<object> callback1 = null)
    {
        TaskX task = new TaskX(httPItemX.DownloadFile(url, savePath, processCallback, callback, callback1), true);
    }

    public void DownDataFile(string url, Action<byte[]> callback, Action<bool> callback1 = null, bool isSave = false, string savePath = "")
    {
        TaskX task = new TaskX(httPItemX.DownDataFile(url, callback, callback1, isSave, savePath), true);
    }

    public void LoadLocalData(string path, Action<float> processCallback, Action<bool> callback, Action<byte[]> callback1 = null)
    {
        TaskX task = new TaskX(httPItemX.LoadLocalData(path, processCallback, callback, callback1), true);
    }


    /// <summary>
    /// Arguments are reordered when forwarded, with enDes placed ahead of the progress and
    /// completion callbacks.
    /// </summary>
    public void LoadAssetBundle(string path, Action<AssetBundle> callback1 = null, bool enDes = false, Action<float> processCallback = null, Action<bool> callback = null)
    {
        TaskX task = new TaskX(httPItemX.LoadAssetBundle(path, enDes, processCallback, callback, callback1), true);
    }
    #endregion

    //图片加载
    #region
    public void LoadImage(string saveDirectory, string id, string picpath, Action<Texture2D> callback)
    {
        TaskX task = new TaskX(imageLoad.LoadImageIE(saveDirectory, id, picpath, callback), true);
    }
    #endregion

    #region 上传
    public void UpLoadLike()
    {
    }
    #endregion

    /// <summary>
    /// Fetches one page of the index list. page is 1-based, and the local offset is
    /// (page-1)*pageCount clamped at 0. For example, page 3 with 10 per page reads from row 20, and
    /// pages 0 and 1 both read from row 0. The remote request receives page unchanged.
    /// </summary>
    public void LoadKanjia(Action<kanjia> action, int page, int pageCount = 10)
    {
        kanjia item = null;
        int offset = Mathf.Max(page - 1, 0) * pageCount;
        // Offline: serve the local page at once without sending a request.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            item = new kanjia();
            item.list = X_SqlMgr.Instance.GetKabjiaList(offset, pageCount);
            action?.Invoke(item);
            return;
        }
        // page and pageCount are concatenated into the query string exactly as given.
        NetMgr.Instance.LoadTxt("https://www.homeapp.example/api/app.json.php?act=kanjia_index&page=" + page + "&page_num=" + pageCount, (obj) =>
        {
            bool fromNet = false;
            // Any exception here falls into the catch and switches to the local list. This covers
            // a malformed body, a null envelope and missing data.
            try
            {
                GetedHttp http = JsonConvert.DeserializeObject<GetedHttp>(GameObjectEx.ToStringSafe(obj));
                // The ?? throw turns a null data payload into a failure, so the callback receives
                // the local list instead of null.
                item = JsonConvert.DeserializeObject<kanjia>(GameObjectEx.ToStringSafe(http.data)) ?? throw new JsonException("no data");
                fromNet = true;
            }
            catch
            {
                item = new kanjia();
                item.list = X_SqlMgr.Instance.GetKabjiaList(offset, pageCount);
            }
            // The callback runs before the cache write. fromNet stops locally loaded data from
            // being written back to the table.
            action?.Invoke(item);
            if (fromNet)
            {
                // Rows for the table are produced from the list by kanjia.Rect.
                ResourceManager.Instance.WriteTb<kanjiamest>(kanjia.Rect(item.list));
            }
        });
    }

    /// <summary>
    /// Single-record pattern: offline or on failure, the callback receives whatever X_SqlMgr
    /// returns for this id.
    /// </summary>
    public void LoadKanjiaAuthorPersonal(Action<authorpersonal> action, string id)
    {
        authorpersonal item = null;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            item = X_SqlMgr.Instance.GetKabjiaAuthorpersonal(id);
            action?.Invoke(item);
            return;
        }
        NetMgr.Instance.LoadTxt("https://www.homeapp.example/api/app.json.php?act=get_designer_info&id=" + id, (obj) =>
        {
            bool fromNet = false;
            try
            {
                GetedHttp http = JsonConvert.DeserializeObject<GetedHttp>(GameObjectEx.ToStringSafe(obj));
                item = JsonConvert.DeserializeObject<authorpersonal>(GameObjectEx.ToStringSafe(http.data));
                // This also serves as the null check. If deserialization yields null, the
                // assignment throws and the catch reads the local record instead.
                item.id = id;
                fromNet = true;
            }
            catch
            {
                item = X_SqlMgr.Instance.GetKabjiaAuthorpersonal(id);
            }
            action?.Invoke(item);
            if (fromNet)
            {
                // Wrapped in a one-element list because WriteTb takes a list.
                ResourceManager.Instance.WriteTb<authorpersonal>(new List<authorpersonal>() { item });
            }
        });
    }

    /// <summary>
    /// Same single-record flow as the designer lookup, using the company action and tables.
    /// </summary>
    public void LoadKanjiaAuthorCompany(Action<authorcompany> action, string id)
    {
        authorcompany item = null;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            item = X_SqlMgr.Instance.GetKabjiaAuthorcompany(id);
            action?.Invoke(item);
            return;
        }
        NetMgr.Instance.LoadTxt("https://www.homeapp.example/api/app.json.php?act=get_company_info&id=" + id, (obj) =>
        {
            bool fromNet = false;
            try
            {
                GetedHttp http = JsonConvert.DeserializeObject<GetedHttp>(GameObjectEx.ToStringSafe(obj));
                item = JsonConvert.DeserializeObject<authorcompany>(GameObjectEx.ToStringSafe(http.data));
                // As for designers, the requested id keys the cached row.
                item.id = id;
                fromNet = true;
            }
            catch
            {
                item = X_SqlMgr.Instance.GetKabjiaAuthorcompany(id);
            }
            action?.Invoke(item);
            if (fromNet)
            {
                ResourceManager.Instance.WriteTb<authorcompany>(new List<authorcompany>() { item });
            }
        });
    }

    /// <summary>
    /// Case list for a person. It shares its request URL with LoadKanjiaAuthorCases_c, taking id
    /// and type from head_id and head_type. It differs only in the type parsed and the tables read
    /// and written.
    /// </summary>
    public void LoadKanjiaAuthorCases_p(Action<authorPcaseL> action, kanjiacase _kanjiacase, int page, int pageCount = 10)
    {
        authorPcaseL item = null;
        int offset = Mathf.Max(page - 1, 0) * pageCount;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            item = new authorPcaseL();
            item.list = X_SqlMgr.Instance.GetKabjiaAuthorPList(offset, pageCount);
            action?.Invoke(item);
            return;
        }
        // The remote query is scoped to the given case's head_id and head_type. The offline read
        // uses only offset and pageCount.
        NetMgr.Instance.LoadTxt("https://www.homeapp.example/api/app.json.php?act=get_design_list&id=" + _kanjiacase.head_id + "&type=" + _kanjiacase.head_type + "&page=" + page + "&page_num=" + pageCount, (obj) =>
        {
            bool fromNet = false;
            try
            {
                GetedHttp http = JsonConvert.DeserializeObject<GetedHttp>(GameObjectEx.ToStringSafe(obj));
                item = JsonConvert.DeserializeObject<authorPcaseL>(GameObjectEx.ToStringSafe(http.data)) ?? throw new JsonException("no data");
                fromNet = true;
            }
            catch
            {
                item = new authorPcaseL();
                item.list = X_SqlMgr.Instance.GetKabjiaAuthorPList(offset, pageCount);
            }
            action?.Invoke(item);
            if (fromNet)
            {
                ResourceManager.Instance.WriteTb<authorpcaset>(authorPcaseL.Rect(item.list));
            }
        });
    }

    /// <summary>
    /// Same flow as the _p variant, but it parses authorCcaseL and uses the C-list tables.
    /// </summary>
    public void LoadKanjiaAuthorCases_c(Action<authorCcaseL> action, kanjiacase _kanjiacase, int page, int pageCount = 10)
    {
        authorCcaseL item = null;
        int offset = Mathf.Max(page - 1, 0) * pageCount;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            item = new authorCcaseL();
            item.list = X_SqlMgr.Instance.GetKabjiaAuthorCList(offset, pageCount);
            action?.Invoke(item);
            return;
        }
        NetMgr.Instance.LoadTxt("https://www.homeapp.example/api/app.json.php?act=get_design_list&id=" + _kanjiacase.head_id + "&type=" + _kanjiacase.head_type + "&page=" + page + "&page_num=" + pageCount, (obj) =>
        {
            bool fromNet = false;
            try
            {
                GetedHttp http = JsonConvert.DeserializeObject<GetedHttp>(GameObjectEx.ToStringSafe(obj));
                item = JsonConvert.DeserializeObject<authorCcaseL>(GameObjectEx.ToStringSafe(http.data)) ?? throw new JsonException("no data");
                fromNet = true;
            }
            catch
            {
                item = new authorCcaseL();
                item.list = X_SqlMgr.Instance.GetKabjiaAuthorCList(offset, pageCount);
            }
            action?.Invoke(item);
            if (fromNet)
            {
                ResourceManager.Instance.WriteTb<authorccaset>(authorCcaseL.Rect(item.list));
            }
        });
    }

    /// <summary>
    /// Case detail: the requested id is stored into d_id and also passed to kanjiacaset.Rect when
    /// building the cached row.
    /// </summary>
    public void LoadKanjiaCase(Action<kanjiacase> action, string id)
    {
        kanjiacase item = null;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            item = X_SqlMgr.Instance.GetKabjiaCase(id);
            action?.Invoke(item);
            return;
        }
        NetMgr.Instance.LoadTxt("https://www.homeapp.example/api/app.json.php?act=get_design_info&id=" + id, (obj) =>
        {
            bool fromNet = false;
            try
            {
                GetedHttp http = JsonConvert.DeserializeObject<GetedHttp>(GameObjectEx.ToStringSafe(obj));
                item = JsonConvert.DeserializeObject<kanjiacase>(GameObjectEx.ToStringSafe(http.data));
                // If the payload parsed to null, this throws, and the catch loads the local case.
                item.d_id = id;
                fromNet = true;
            }
            catch
            {
                item = X_SqlMgr.Instance.GetKabjiaCase(id);
            }
            action?.Invoke(item);
            if (fromNet)
            {
                ResourceManager.Instance.WriteTb<kanjiacaset>(new List<kanjiacaset>() { kanjiacaset.Rect(item, id) });
            }
        });
    }

    /// <summary>
    /// Loads the single index object. Offline or on failure it is rebuilt from JSON stored in the
    /// cached row, and stays null when no row exists.
    /// </summary>
    public void LoadDrabevan(Action<ralvilio> action)
    {
        ralvilio item = null;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            ralviliot cached = X_SqlMgr.Instance.GetRalviLio();
            if (cached != null)
            {
                // The cached row stores the whole object as serialized JSON, not as separate
                // columns.
                item = JsonConvert.DeserializeObject<ralvilio>(cached.ralvilio);
            }
            action?.Invoke(item);
            return;
        }
        NetMgr.Instance.LoadTxt("https://www.homeapp.example/api/app.json.php?act=jjbk_index", (obj) =>
        {
            bool fromNet = false;
            try
            {
                GetedHttp http = JsonConvert.DeserializeObject<GetedHttp>(GameObjectEx.ToStringSafe(obj));
                item = JsonConvert.DeserializeObject<ralvilio>(GameObjectEx.ToStringSafe(http.data)) ?? throw new JsonException("no data");
                fromNet = true;
            }
            catch
            {
                ralviliot cached = X_SqlMgr.Instance.GetRalviLio();
                if (cached != null)
                {
                    item = JsonConvert.DeserializeObject<ralvilio>(cached.ralvilio);
                }
            }
            action?.Invoke(item);
            if (fromNet)
            {
                // The object is serialized into one row with the fixed id 0, so every successful
                // fetch writes the same key.
                ralviliot row = new ralviliot();
                row.id = 0;
                row.ralvilio = JsonConvert.SerializeObject(item);
                ResourceManager.Instance.WriteTb<ralviliot>(new List<ralviliot>() { row });
            }
        });
    }

    /// <summary>
    /// A null category selects the new_list action remotely and the empty-string category locally.
    /// Otherwise the remote request filters by cat_id and type, while the local query filters by
    /// cat_name.
    /// </summary>
    public void LoadDrabevanCats(Action<ralviliomesL> action, ralviliocat _ralviliocat, string type, int page, int pageCount = 10)
    {
        ralviliomesL item;
        int offset = Mathf.Max(page - 1, 0) * pageCount;
        string query = "?act=new_list";
        if (_ralviliocat != null)
        {
            query = "?act=get_article_list&cat_id=" + _ralviliocat.cat_id + "&type=" + type;
        }
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            item = new ralviliomesL();
            if (_ralviliocat == null)
            {
                item.list = X_SqlMgr.Instance.GetRalviLioListByCat("", offset, pageCount);
            }
            else
            {
                item.list = X_SqlMgr.Instance.GetRalviLioListByCat(_ralviliocat.cat_name, offset, pageCount);
            }
            action?.Invoke(item);
            return;
        }
        // query already begins with '?', so the paging parameters are joined with '&'. For
        // example, a null category on page 2 with the default size gives
        // ?act=new_list&page=2&page_num=10.
        NetMgr.Instance.LoadTxt("https://www.homeapp.example/api/app.json.php" + query + "&page=" + page + "&page_num=" + pageCount, (obj) =>
        {
            bool fromNet = false;
            try
            {
                GetedHttp http = JsonConvert.DeserializeObject<GetedHttp>(GameObjectEx.ToStringSafe(obj));
                item = JsonConvert.DeserializeObject<ralviliomesL>(GameObjectEx.ToStringSafe(http.data)) ?? throw new JsonException("no data");
                fromNet = true;
            }
            catch
            {
                item = new ralviliomesL();
                // Mirrors the offline branch so that a failed parse returns the same local page.
                if (_ralviliocat == null)
                {
                    item.list = X_SqlMgr.Instance.GetRalviLioListByCat("", offset, pageCount);
                }
                else
                {
                    item.list = X_SqlMgr.Instance.GetRalviLioListByCat(_ralviliocat.cat_name, offset, pageCount);
                }
            }
            action?.Invoke(item);
            if (fromNet)
            {
                // Rows are built from the list by ralviliomesL.Rect.
                ResourceManager.Instance.WriteTb<ralviliomest>(ralviliomesL.Rect(item.list));
            }
        });
    }

    /// <summary>
    /// Article detail, following the same single-record pattern. The id is written onto the parsed
    /// object before shjarticlet.Rect builds the cached row.
    /// </summary>
    public void LoadDrabevanCase(Action<shjarticle> action, string id)
    {
        shjarticle item;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            item = X_SqlMgr.Instance.GetDrabevanCase(id);
            action?.Invoke(item);
            return;
        }
        NetMgr.Instance.LoadTxt("https://www.homeapp.example/api/app.json.php?act=get_article_info&id=" + id, (obj) =>
        {
            bool fromNet = false;
            try
            {
                GetedHttp http = JsonConvert.DeserializeObject<GetedHttp>(GameObjectEx.ToStringSafe(obj));
                item = JsonConvert.DeserializeObject<shjarticle>(GameObjectEx.ToStringSafe(http.data));
                // Also the null check: a null parse result throws here and sends control to the
                // local lookup.
                item.id = id;
                fromNet = true;
            }
            catch
            {
                item = X_SqlMgr.Instance.GetDrabevanCase(id);
            }
            action?.Invoke(item);
            if (fromNet)
            {
                ResourceManager.Instance.WriteTb<shjarticlet>(new List<shjarticlet>() { shjarticlet.Rect(item) });
            }
        });
    }
}

/// <summary>
/// Generic response envelope with a result string, a numeric error, a message and a typed info
/// payload.
/// </summary>
public class NetMgrAck<T>
{
    public string result;
    public int error;
    public string msg;
    public T info;
}

/// <summary>
/// Paged list payload holding the list plus its filter details. record_count is a string while
/// page_count is an int.
/// </summary>
public class NetMgrAckList<T>
{
    public T list;
    public NetMgrAckList_filter filter;
    public int page_count;
    public string record_count;
}

/// <summary>
/// Paging details: current page, page size, total records as a string, and page count.
/// </summary>
public class NetMgrAckList_filter
{
    public int page;
    public int page_size;
    public string record_count;
    public int page_count;
}

/// <summary>
/// Response envelope with a numeric code, a message and a typed data payload.
/// </summary>
public class HTTPPacketAck<T>
{
    public int code;
    public string msg;
    public T data;
}
