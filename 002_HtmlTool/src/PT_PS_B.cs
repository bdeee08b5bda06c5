/*
 * Handles the style step of a preference picker. OK works only when at least one toggle is on: it
 * joins the labels of the ticked toggles into a comma-separated string, stores it as
 * PlayerMemory.style and opens pt_ps_c. Skip goes straight home: it sets IsFirstSelectLike to
 * false, uploads the preferences, clears X_UIEnterMgr and opens pt_homepage or pt_kanjia depending
 * on AppConst.isWebHome. OnEnable adds the listeners and OnDisable removes all of them, so each
 * activation starts with one set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PT_PS_B : X_UIBase
{
    public const string UIName = "pt_ps_b";
    //back
    public Button backB;
    public Button skipB;
    public Button okB;
    public List<Toggle> styleTogs;

    string styles = "";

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
            if (CheckSelect() > 0)
            {
                // PlayerMemory is read into a local, changed, and then written back through the
                // UserDataMgr setter.
                PlayerMemoryInfo playerMemory = UserDataMgr.PlayerMemory;
                playerMemory.style = CheckStyle();
                UserDataMgr.PlayerMemory = playerMemory;

                new X_UIDo().Message(PT_PS_C.UIName).UISet(false, true, false, false, false).UIInit(X_UIAnchorType.stretchAll, X_UIHierarchyType.panel, X_UIMoveType.Right).UIEnter().Del();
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

    string CheckStyle()
    {
        string styles = "";
        for (int i = 0; i < styleTogs.Count; i++)
        {
            // CheckSelect counts a ticked toggle that has no Text child, but that toggle adds
            // nothing here, so OK can still store an empty style.
            if (styleTogs[i] != null && styleTogs[i].isOn && styleTogs[i].GetComponentInChildren<Text>())
            {
                styles += styleTogs[i].GetComponentInChildren<Text>().text + ",";
            }
        }
        // Trims the trailing comma. For example, labels A and B build "A,B," (length 4), which
        // becomes "A,B", and a single label X gives "X," (length 2), which becomes "X". With
        // nothing ticked the string stays "" and is left alone.
        if (styles.Length > 1)
        {
            styles = styles.Substring(0, styles.Length - 1);
        }

        this.styles = styles;
        return this.styles;
    }

    void SaveLike()
    {
        PlayerMemoryInfo playerMemory = UserDataMgr.PlayerMemory;
        // Writes only the first-select flag; style changes only through OK, so skipping keeps
        // whatever style was stored before.
        playerMemory.IsFirstSelectLike = false;
        UserDataMgr.PlayerMemory = playerMemory;
        SingletonMonoBehaviour<NetMgr>.Instance.UpLoadLike();
    }
}
