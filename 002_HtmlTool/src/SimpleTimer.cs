/*
 * A one-shot timer. Creat puts it on a new GameObject, and Tick adds frame time until the duration
 * is passed, then calls the action with null and destroys the object. Setting CancleSele to true
 * ends the wait on the next check and skips the action, but the object is still destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SimpleTimer : MonoBehaviour, Itimer
{
    Action<List<object>> thisAction = null;
    private float Durationtime;
    bool defaultSelete = false;

    bool isfinish = false;

    public bool CancleSele
    {
        get
        {
            return defaultSelete;
        }
        set
        {
            defaultSelete = value;
        }
    }

    public bool IsFinish
    {
        get
        {
            return isfinish;
        }
        set
        {
            isfinish = value;
        }
    }

    /// <summary>
    /// Awake runs inside AddComponent, before the duration is set. The first Tick step therefore
    /// sees a duration of 0, adds one frame and yields, and the real duration applies from the next
    /// check.
    /// </summary>
    public static Itimer Creat(float time, Action<List<object>> action = null)
    {
        var go = new GameObject("timers_" + time);
        var t = go.AddComponent<SimpleTimer>();
        t.thisAction = action;
        t.Durationtime = time;
        return t;
    }

    public float currenttime = 0;
    public float Currenttime
    {
        get
        {
            return currenttime;
        }
        set
        {
            currenttime = value;
        }
    }

    private void Awake()
    {
        StartCoroutine(Tick());
    }

    IEnumerator Tick()
    {
        // With a duration of 1.0 and 0.3 s frames, the elapsed time goes 0.3, 0.6, 0.9, 1.2, and
        // the action fires after the fourth frame.
        while (currenttime <= Durationtime && defaultSelete == false)
        {
            currenttime += Time.deltaTime;
            yield return null;
        }
        if (defaultSelete == false && thisAction != null && !CancleSele)
        {
            thisAction(null);
        }
        Destroy(gameObject);
    }
}
