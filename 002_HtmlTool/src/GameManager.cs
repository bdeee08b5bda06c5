/*
 * Sets device options on Awake, keeping the screen on and targeting 60 frames per second, and
 * holds a check that compares dotted version strings with the one saved in PlayerPrefs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using IL;

public class GameManager : MonoBehaviour
{
    List<string> downloadFiles = new List<string>();
    protected static bool initialize = false;

    // Use this for initialization
    void Awake()//场景加载完成之前执行（执行顺序 先于start）
    {
        Init();
    }

    void Init()
    {

        OnResourceInited();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
    }

    public void OnResourceInited()
    {

    }

    void NeedUpdate(string verson)
    {
        if (JudeIsNeedUpdate(verson))
        {
            //下载点
            UpdateResouce();
        }

    }
    bool JudeIsNeedUpdate(string serverversion)
    {
        string clientversion;
        // With no saved version, any server version counts as newer.
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("Version")))
        {
            return true;
        }

        clientversion = PlayerPrefs.GetString("Version");
        string[] s = serverversion.Split('.');
        string[] s1 = clientversion.Split('.');
        if (s.Length > 3 || s1.Length > 3)
        {
            Debug.LogError("版本号读取错误");
            return false;
        }
        // Only the second field is compared: server "1.3.0" against saved "1.2.9" gives 2 < 3, so
        // true; "2.0.0" against "1.5.0" gives 5 > 0, so false.
        int m = int.Parse(s[1]);
        int m1 = int.Parse(s1[1]);
        if (m1 < m)
        {         
            return true;
        }
        return false;
    }

    void UpdateResouce()
    {
        Debugger.Log("Start DownResouce!");
    
    }
   
}
