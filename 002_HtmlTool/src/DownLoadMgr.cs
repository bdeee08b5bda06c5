/*
 * Queues model downloads for goods and sample rooms in groups keyed by a string, and works through
 * each kind one item at a time in its own coroutine. AddDownLoad_* stores a group and starts that
 * kind's coroutine if it is idle. The coroutine takes groups in the order of its *_Ids list,
 * starts each item's load through HttPItemX inside a TaskX, and checks each frame until the
 * completion callback fires. Events are raised at the start and end of each item, and for goods
 * also when a group ends. Stop and Remove calls edit the same dictionaries and flags the coroutine
 * reads, so they only take effect between items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class DownLoadMgr : SingletonMonoBehaviour<DownLoadMgr>
{
    public class UnityEventS : UnityEvent<string> { }
    public class UnityEventSI : UnityEvent<string, int> { }
    public class UnityEventSS : UnityEvent<string, string> { }

    public UnityEventSI OnDownloadEnd_S = new UnityEventSI();
    public UnityEventSS OnDownloadStart_S = new UnityEventSS();
    public UnityEventS OnDownloadEnd_Ss = new UnityEventS();

    public UnityEventSI OnDownloadEnd_G = new UnityEventSI();
    public UnityEventSS OnDownloadStart_G = new UnityEventSS();
    public UnityEventS OnDownloadEnd_Gs = new UnityEventS();

    /// <summary>
    /// Pending items per group key; each key is added to and removed from the matching *_Ids list
    /// together, and that list sets the order in which groups are processed.
    /// </summary>
    Dictionary<string, List<model_sample_room>> sample_Rooms = new Dictionary<string, List<model_sample_room>>() { };
    Dictionary<string, List<model_goods>> goods = new Dictionary<string, List<model_goods>>() { };

    HttPItemX httPItemX = new HttPItemX();
    List<string> sample_Rooms_Ids = new List<string>();
    List<string> goods_Ids = new List<string>();
    TaskX loadObjTask_G;
    /// <summary>
    /// True while the goods coroutine runs, so AddDownLoad_goods starts no second one.
    /// </summary>
    bool downloadGoods;
    /// <summary>
    /// Cleared to stop the running group; it is only checked before each item, so the item already
    /// loading still completes.
    /// </summary>
    bool downloadGing = true;
    string currGIds = "";
    int currDGId = -1;

    /// <summary>
    /// -1 between items.
    /// </summary>
    public int CurrDGId { get { return currDGId; } }
    public string CurrGIds { get { return currGIds; } }
    TaskX loadObjTask_S;
    bool downloadSample_room;
    bool downloadSing = true;
    string currSIds = "";
    public int CurrDSId = -1;

    public bool IsAdd(string ids)
    {
        // Only the goods queue is checked; a group leaves it once it finishes or is stopped.
        return goods_Ids.Contains(ids);
    }

    public void AddDownLoad_goods(string ids, List<model_goods> data)
    {
        if (!GameObjectEx.IsValid(ids))
            return;
        // A copy, so items the coroutine removes do not shrink the caller's list.
        List<model_goods> temp = new List<model_goods>();
        temp.AddRange(data);
        // A key that is already queued keeps its current items, and the new data is ignored.
        if (!goods.ContainsKey(ids))
        {
            goods.Add(ids, temp);
            goods_Ids.Add(ids);
        }
        // Only one goods coroutine runs at a time; adding the stopped current group again while it
        // runs re-enables it instead of starting another.
        if (!downloadGoods)
            StartCoroutine(DownloadGoods());
        else
        {
            if (!downloadGing && currGIds == ids)
                downloadGing = true;
        }
    }

    public void StopDownLoad_goods(string ids)
    {
        // The running group is not removed here; the flag makes the coroutine drop its remaining
        // items after the current one.
        if (currGIds == ids)
        {
            downloadGing = false;
            return;
        }
        if (goods.ContainsKey(ids))
        {
            goods.Remove(ids);
        }
        if (goods_Ids.Contains(ids))
        {
            goods_Ids.Remove(ids);
        }
    }

    public void Remove_goods(string ids, int gid)
    {
        // If this is the item now loading, it still finishes; the coroutine's lookup afterwards
        // then finds nothing to remove.
        if (goods.ContainsKey(ids) && goods[ids].Find(a => a.goods_id == gid) != null)
        {
            goods[ids].Remove(goods[ids].Find(a => a.goods_id == gid));
        }
    }


    IEnumerator DownloadGoods()
    {
        downloadGoods = true;
        downloadGing = true;
        // Stops a task left from an earlier run before new loads start.
        if (loadObjTask_G != null)
            loadObjTask_G.Stop();
        while (goods.Count > 0)
        {
            currGIds = goods_Ids[0];
            while (goods[currGIds].Count > 0 && downloadGing)
            {
                var b = false;
                var Data = goods[currGIds][0];
                currDGId = Data.goods_id;
                OnDownloadStart_G?.Invoke(currGIds, Data.name);
                // The result passed to the callback is ignored; completion only sets b, which the
                // loop below checks once per frame.
                loadObjTask_G = new TaskX(httPItemX.LoadGoodsModelA(Data, null, (b1) =>
                  {
                      b = true;
                  }));
                while (!b)
                {
                    yield return new WaitForEndOfFrame();
                }
                // Looks the item up by id instead of taking index 0, because Remove_goods may have
                // removed it during the wait.
                if (goods[currGIds].Find(a => a.goods_id == currDGId) != null)
                {
                    goods[currGIds].Remove(goods[currGIds].Find(a => a.goods_id == currDGId));
                }
                OnDownloadEnd_G?.Invoke(currGIds, currDGId);
                yield return new WaitForEndOfFrame();
                currDGId = -1;
            }

            // Resets the flag so the next group is not treated as stopped; the items left in a
            // stopped group are dropped with its key.
            downloadGing = true;
            goods.Remove(currGIds);
            goods_Ids.RemoveAt(0);
            // Saves the key before clearing it, so OnDownloadEnd_Gs handlers see no current group.
            var ng = currGIds.ToString();
            currGIds = "";
            OnDownloadEnd_Gs?.Invoke(ng);
        }

        downloadGoods = false;
        this.StopCoroutine(DownloadGoods());
    }

    public void AddDownLoad_sample_Rooms(string ids, List<model_sample_room> data)
    {
        if (!GameObjectEx.IsValid(ids))
            return;
        if (!sample_Rooms.ContainsKey(ids))
        {
            // Unlike the goods list, the caller's list is stored as is, so items the coroutine
            // removes also leave the caller's list.
            sample_Rooms.Add(ids, data);
            sample_Rooms_Ids.Add(ids);
        }
        if (!downloadSample_room)
            StartCoroutine(DownloadSample_room());
        else
        {
            if (!downloadSing && currSIds == ids)
                downloadSing = true;
        }
    }

    public void StopDownLoad_sample_Rooms(string ids)
    {
        if (currSIds == ids)
        {
            downloadSing = false;
            return;
        }
        if (sample_Rooms.ContainsKey(ids))
        {
            sample_Rooms.Remove(ids);
        }
        if (sample_Rooms_Ids.Contains(ids))
        {
            sample_Rooms_Ids.Remove(ids);
        }
    }

    public void Remove_sample_Room(string ids, int spid)
    {
        if (sample_Rooms.ContainsKey(ids) && sample_Rooms[ids].Find(a => a.sample_room_id == spid) != null)
        {
            sample_Rooms[ids].Remove(sample_Rooms[ids].Find(a => a.sample_room_id == spid));
        }
    }


    /// <summary>
    /// Follows the same steps as DownloadGoods but raises no event when a group ends.
    /// </summary>
    IEnumerator DownloadSample_room()
    {
        downloadSample_room = true;
        downloadSing = true;
        if (loadObjTask_S != null)
            loadObjTask_S.Stop();
        while (sample_Rooms.Count > 0)
        {
            currSIds = sample_Rooms_Ids[0];
            while (sample_Rooms[currSIds].Count > 0 && downloadSing)
            {
                var b = false;
                var Data = sample_Rooms[currSIds][0];
                CurrDSId = Data.sample_room_id;
                OnDownloadStart_S?.Invoke(currSIds, Data.name);
                loadObjTask_S = new TaskX(httPItemX.LoadSampleroomModelA(Data, null, (b1) =>
                {
                    b = true;
                }));
                while (!b)
                {
                    yield return new WaitForEndOfFrame();
                }
                if (sample_Rooms[currSIds].Find(a => a.sample_room_id == CurrDSId) != null)
                {
                    sample_Rooms[currSIds].Remove(sample_Rooms[currSIds].Find(a => a.sample_room_id == CurrDSId));
                }
                OnDownloadEnd_S?.Invoke(currSIds, CurrDSId);
                yield return new WaitForEndOfFrame();
                CurrDSId = -1;
            }

            downloadSing = true;
            sample_Rooms.Remove(currSIds);
            sample_Rooms_Ids.RemoveAt(0);
            currSIds = "";
        }

        downloadSample_room = false;
        this.StopCoroutine(DownloadSample_room());
    }
}
