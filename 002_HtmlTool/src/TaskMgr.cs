/*
 * Runs coroutines through queues keyed by an integer series on the shared TaskMgr instance, and
 * clears the texture cache when the platform reports low memory. AddIE queues enumerators that
 * AutoIEs runs one at a time in insertion order. AddIEX queues IEX wrappers that AutoIEXs starts
 * in batches of up to the series' Count, one per frame, and takes the next batch only after every
 * item in the current batch has called back. The ieDicOc and ieXDicS flags mark a series' runner
 * as active, so Add calls start a runner only when none is marked active, and the Stop calls clear
 * those flags.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class TaskMgr : X_SingletonMonoBehaviour<TaskMgr>
{

    /// <summary>
    /// Holds an enumerator and hands it to the singleton's StartIEX, which runs it and then invokes
    /// the given action.
    /// </summary>
    public class IEX : MonoBehaviour
    {
        IEnumerator ie;

        public IEX(IEnumerator _ie)
        {
            ie = _ie;
        }

        public void StartIEX(Action action)
        {
            Instance.StartIEX(ie, action);
        }
    }

    #region IE

    private void Start()
    {

    }

    private void OnEnable()
    {
        // Paired with OnDisable so the static event does not keep calling a disabled component.
        Application.lowMemory += OnClearCache;
    }

    private void OnDisable()
    {
        Application.lowMemory -= OnClearCache;
    }

    private void OnClearCache()
    {
        // The dictionary is cleared first so its textures are no longer referenced and
        // UnloadUnusedAssets can free them.
        ResourceMgr.DicTexs.Clear();
        Resources.UnloadUnusedAssets();
    }

    Dictionary<int, List<IEnumerator>> ieDic = new Dictionary<int, List<IEnumerator>>();

    Dictionary<int, bool> ieDicOc = new Dictionary<int, bool>();

    Dictionary<int, Coroutine> ieRun = new Dictionary<int, Coroutine>();

    /// <summary>
    /// Clearing the flag lets the next AddIE for this series start a fresh runner over whatever is
    /// still queued.
    /// </summary>
    public void StopIE(int series)
    {
        if (ieDicOc.ContainsKey(series) && ieDicOc[series])
        {
            StopCoroutine(ieRun[series]);
            ieDicOc[series] = false;
        }
    }

    IEnumerator AutoIEs(int sid)
    {
        if (ieDic.ContainsKey(sid))
        {
            if (ieDicOc.ContainsKey(sid))
            {
                ieDicOc[sid] = true;
            }
            else
            {
                ieDicOc.Add(sid, true);
            }
            // The loop never exits on its own; it keeps polling while the queue is empty, so the
            // flag stays true and later AddIE calls only append.
            while (true)
            {
                if (ieDic[sid].Count > 0)
                {
                    yield return StartCoroutine(ieDic[sid][0]);
                    StopCoroutine(ieDic[sid][0]);
                    yield return null;
                    // The item is removed only after it finishes, so index 0 is always the running
                    // item and new additions queue behind it.
                    ieDic[sid].RemoveAt(0);
                }
                yield return null;
            }
        }
        else
        {
            if (ieDicOc.ContainsKey(sid))
            {
                ieDicOc[sid] = false;
            }
            else
            {
                ieDicOc.Add(sid, false);
            }
            StopCoroutine(AutoIEs(sid));
            yield break;
        }
    }

    /// <summary>
    /// Example: AddIE(a, 3) creates list [a] and starts the runner; AddIE(b, 3) while it runs only
    /// appends b, since the flag is already true.
    /// </summary>
    public void AddIE(IEnumerator ie, int series = 0)
    {
        if (ieDic.ContainsKey(series))
        {
            ieDic[series].Add(ie);
        }
        else
        {
            ieDic.Add(series, new List<IEnumerator> { ie });
        }
        if (ieDicOc.ContainsKey(series))
        {
            if (!ieDicOc[series])
            {
                ieRun[series] = StartCoroutine(AutoIEs(series));
            }
        }
        else
        {
            ieDicOc.Add(series, true);
            ieRun[series] = StartCoroutine(AutoIEs(series));
        }
    }

    #endregion

    #region IEX

    /// <summary>
    /// Count caps how many queued items one batch takes (default 16); Oc marks the series runner as
    /// active.
    /// </summary>
    public class IEXState
    {
        public int Count = 16;
        public bool Oc;
        public IEXState()
        {
            Oc = true;
        }
        public IEXState(bool b)
        {
            Oc = b;
        }
        public IEXState(int count,bool b = true)
        {
            Count = count;
            Oc = b;
        }
    }

    Dictionary<int, List<IEX>> ieXDic = new Dictionary<int, List<IEX>>();

    Dictionary<int, IEXState> ieXDicS = new Dictionary<int, IEXState>();

    /// <summary>
    /// Holds the current batch separately, so items added while a batch runs wait in ieXDic for the
    /// next one.
    /// </summary>
    Dictionary<int, List<IEX>> ieXDic_b = new Dictionary<int, List<IEX>>();

    Dictionary<int, Coroutine> ieXRun = new Dictionary<int, Coroutine>();

    public void StopIEX(int series)
    {
        if (ieXDicS.ContainsKey(series) && ieXDicS[series].Oc)
        {
            StopCoroutine(ieXRun[series]);
            ieXDicS[series].Oc = false;
        }
    }

    IEnumerator AutoIEXs(int sid)
    {
        if (ieXDic.ContainsKey(sid))
        {
            if (ieXDicS.ContainsKey(sid))
            {
                ieXDicS[sid].Oc = true;
            }
            else
            {
                ieXDicS.Add(sid, new IEXState());
            }
            // n counts the items of the current batch that have not called back yet; a new batch
            // is taken only when it reaches zero.
            var n = 0;
            while (true)
            {
                if (ieXDic[sid].Count > 0 && n <= 0)
                {
                    // Example with Count 16 and 40 queued: batches of 16, 16, then the remaining 8
                    // through the else branch.
                    if (ieXDic[sid].Count > ieXDicS[sid].Count)
                    {
                        if (ieXDic_b.ContainsKey(sid))
                        {
                            ieXDic_b[sid] = ieXDic[sid].GetRange(0, ieXDicS[sid].Count);
                        }
                        else
                        {
                            ieXDic_b.Add(sid, ieXDic[sid].GetRange(0, ieXDicS[sid].Count));
                        }
                        ieXDic[sid].RemoveRange(0, ieXDicS[sid].Count);
                    }
                    else
                    {
                        if (ieXDic_b.ContainsKey(sid))
                        {
                            ieXDic_b[sid] = new List<IEX>(ieXDic[sid]);
                        }
                        else
                        {
                            ieXDic_b.Add(sid, new List<IEX>(ieXDic[sid]));
                        }
                        ieXDic[sid].Clear();
                    }
                    n = ieXDic_b[sid].Count;
                    for (int i = 0; i < ieXDic_b[sid].Count; i++)
                    {
                        // Each item is started on its own frame, and its callback decrements n.
                        ieXDic_b[sid][i].StartIEX(() => { n--; });
                        yield return null;
                    }
                }
                yield return null;
            }
        }
        else
        {
            if (ieXDicS.ContainsKey(sid))
            {
                ieXDicS[sid].Oc = false;
            }
            else
            {
                ieXDicS.Add(sid, new IEXState(false));
            }
            StopCoroutine(AutoIEXs(sid));
            yield break;
        }
    }

    public void AddIEX(IEX iex, int series = 0, int count = 16)
    {
        if (ieXDic.ContainsKey(series))
        {
            ieXDic[series].Add(iex);
        }
        else
        {
            ieXDic.Add(series, new List<IEX> { iex });
        }
        if (ieXDicS.ContainsKey(series))
        {
            if (!ieXDicS[series].Oc)
            {
                ieXRun[series] = StartCoroutine(AutoIEXs(series));
            }
        }
        else
        {
            // count is used only when the series is first created; after that ChangeIEXCount sets
            // it, and the new value applies at the next batch split.
            ieXDicS.Add(series, new IEXState(count));
            ieXRun[series] = StartCoroutine(AutoIEXs(series));
        }
    }

    public void ChangeIEXCount(int series, int count)
    {
        if (ieXDicS.ContainsKey(series))
        {
            ieXDicS[series].Count = count;
        }
    }

    public void StartIEX(IEnumerator ie, Action action)
    {
        StartCoroutine(DoIEX(ie, action));
    }

    /// <summary>
    /// Waits for ie and one more frame before invoking action; with a null ie the action still
    /// runs, so the batch counter in AutoIEXs still drops.
    /// </summary>
    IEnumerator DoIEX(IEnumerator ie, Action action)
    {
        if (ie != null)
        {
            yield return StartCoroutine(ie);
            yield return null;
        }
        action?.Invoke();
        StopCoroutine(DoIEX(ie, action));
        yield break;
    }

    #endregion
}
