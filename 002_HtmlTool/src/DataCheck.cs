/*
 * Shows a progress prefab while data is checked and resumes the app through a stored callback.
 * Check stores the callback and creates the progress view once, and SetDataProgress forwards each
 * value to that view. A value above 1.4 counts as success and one below 0 as failure. On failure
 * the view is destroyed and a red message box appears, whose button runs the same callback.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class DataCheck : X_SingletonMonoBehaviour<DataCheck>
{
    [SerializeField] Transform mesoutUiParent;
    [SerializeField] GameObject messageProgress;

    private GameObject _messageProgress;
    private Action DataCheckOk;
    void Start()
    {
    }

    public void Check(Action action)
    {
        DataCheckOk = action;
        InstDataCheck();
    }

    public void SetDataProgress(float f)
    {
        if (_messageProgress != null)
            _messageProgress.GetComponent<MessageProgress>().SetScrollFloat(f);
        // Values from 0 to 1.4 only move the bar; 1.5 resumes the app, -1 reports a failure.
        if (f > 1.4f)
        {
            DataUpdate(true);
        }
        else if (f < 0)
        {
            DataUpdate(false);
        }
    }

    /// <summary>
    /// Success resumes the app; failure shows the message once (the request reports it twice),
    /// and its OK resumes the app.
    /// </summary>
    public void DataUpdate(bool b)
    {
        if (b) DataCheckOk(); else if (_messageProgress != null) InstDataUpdateFailed();
    }

    void InstDataCheck()
    {
        if (_messageProgress == null)
        {
            _messageProgress = Instantiate(messageProgress, mesoutUiParent);
        }
    }

    void InstDataUpdateFailed()
    {
        MesSet pMesSet = new MesSet("提示", "数据更新失败!");
        pMesSet.contColor = Color.red;
        X_SingletonMonoBehaviour<MesMgr>.Instance.CreateBt(pMesSet, () =>
        {
            DataCheckOk();
        }, null);
        Destroy(_messageProgress);
        _messageProgress = null;
    }
}
