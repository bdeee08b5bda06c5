/*
 * Handles the colour step that pt_ps_b opens. OK (when at least one toggle is on) and Skip both
 * take the same path home. That path first saves: it sets IsFirstSelectLike to false, writes the
 * comma-joined labels of the ticked toggles into PlayerMemory.color and uploads through NetMgr. It
 * then clears X_UIEnterMgr and opens pt_homepage or pt_kanjia depending on AppConst.isWebHome.
 * Back calls Undo on X_UIEnterMgr, and OnDisable removes every listener that OnEnable added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PT_PS_C : X_UIBase
{
    public const string UIName = "pt_ps_c";
    //back
    public Button backB;
    public Button skipB;
    public Button okB;
    public List<Toggle> styleTogs;

    /// <summary>
    /// Holds the last joined colour string and is refreshed on each CheckColor call.
    /// </summary>
    string colors = "";

    protected override void OnEnable()
    {
        //back
        backB.onClick.AddListener(() =>
        {
            X_Singleton<X_UIEnterMgr>.Instance.Undo();
        });
        skipB.onClick.AddListener(() =>
        {
            ToHomePage();
        });
        okB.onClick.AddListener(() =>
        {
            // OK with nothing ticked does nothing, while Skip with nothing ticked still saves and
            // goes home.
            if (CheckSelect() > 0)
            {
                ToHomePage();
            }
        });
        int n = 0;
        for (int i = 0; i < styleTogs.Count; i++)
        {
            n = i;
            if (styleTogs[i] != null) styleTogs[i].onValueChanged.AddListener((b) => { SelectTog(n, b); });
        }
    }

    protected override void OnDisable()
    {
        //back
        backB.onClick.RemoveAllListeners();
        skipB.onClick.RemoveAllListeners();
        okB.onClick.RemoveAllListeners();
        for (int i = 0; i < styleTogs.Count; i++)
        {
            if (styleTogs[i] != null) styleTogs[i].onValueChanged.RemoveAllListeners();
        }
    }
    
    void ToHomePage()
    {
        SaveLike();
        X_Singleton<X_UIEnterMgr>.Instance.Clear();
        string str = "pt_kanjia";
        if (AppConst.isWebHome)
        {
            str = "pt_homepage";
        }
        new X_UIDo().Message(str).UISet(true, true, false, false, false).UISetB(0.1f, true, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Right).UIEnter(false).Del();
    }

    void SelectTog(int i, bool b)
    {
    }

    int CheckSelect()
    {
        int Nums = 0;
        for (int i = 0; i < styleTogs.Count; i++)
        {
            if (styleTogs[i] != null && styleTogs[i].isOn)
            {
                Nums++;
            }
        }
        return Nums;
    }

    string CheckColor()
    {
        string colors = "";
        for (int i = 0; i < styleTogs.Count; i++)
        {
            if (styleTogs[i] != null && styleTogs[i].isOn && styleTogs[i].GetComponentInChildren<Text>())
            {
                colors += styleTogs[i].GetComponentInChildren<Text>().text + ",";
            }
        }
        // Uses the same trim as the style step: two ticked labels A and B give "A,B," and then
        // "A,B"; an empty result stays "".
        if (colors.Length > 1)
        {
            colors = colors.Substring(0, colors.Length - 1);
        }

        this.colors = colors;
        return this.colors;
    }

    /// <summary>
    /// Saving on skip also writes the current toggles, so skipping with none ticked stores "" in
    /// color.
    /// </summary>
    void SaveLike()
    {
        PlayerMemoryInfo playerMemory = UserDataMgr.PlayerMemory;
        playerMemory.IsFirstSelectLike = false;
        playerMemory.color = CheckColor();
        UserDataMgr.PlayerMemory = playerMemory;
        SingletonMonoBehaviour<NetMgr>.Instance.UpLoadLike();
    }
}
