/*
 * Keeps a list of X_UnRe entries and handles the back key, which is Escape on Android or LeftArrow
 * on any platform. Each press first runs the exit check and then asks X_UIEnterMgr to undo. When
 * X_UIEnterMgr holds one command or fewer, the first press shows a toast and a second press while
 * it is showing quits the app. X_UnRe entries register themselves through Add, run their stored
 * action on Remove, and can hold children one layer deeper.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UndoMgr :X_SingletonMonoBehaviour<UndoMgr>
{
    private void Start()
    {
    }
    public void Add(X_UnRe x_UnRe)
    {
        unRe.Add(x_UnRe);
    }

    public void Remove(X_UnRe x_UnRe)
    {
        unRe.Remove(x_UnRe);
    }
    void Undo()
    {
       
        
    }

    public void AddChild(Action _action,long id)
    {
        // The id must belong to a registered entry, or Find yields null and this call throws.
        unRe.Find(a=>a.id==id).AddChild(new X_UnRe(_action));
    }

    List<X_UnRe> unRe=new List<X_UnRe>();

    private float timeHome;
    bool isExiting;
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android && (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
            ||UnityEngine.Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (canBack)
            {
                OnBack();
                // OnBack runs on every press, but the undo is skipped when the last one was under
                // 0.5 s ago; for example, presses at 10.0 and 10.3 undo once.
                if (Time.time - timeHome < 0.5f)
                {
                    return;

                }
                timeHome = Time.time;
                X_Singleton<X_UIEnterMgr>.Instance.Undo();
            }
        }
    }
    public static bool canBack = true;
    void OnBack()
    {
        if (X_Singleton<X_UIEnterMgr>.Instance.x_ICommands.Count <= 1)
        {
            if (!isExiting)
            {
                isExiting = true;
                X_SingletonMonoBehaviour<MesMgr>.Instance.CreateC("再按一次返回键退出和家居", 1.2f, (MessageC mc) =>
                {
                    mc.Panel.GetComponent<RectTransform>().anchoredPosition=new Vector2(mc.Panel.GetComponent<RectTransform>().anchoredPosition.x,-200);
                    mc.Panel.SetActive(true);
                    mc.Panel.GetComponent<RectTransform>().DOAnchorPosY(200, 0.34f, true).SetEase(Ease.OutQuart);
                }, (mc) =>
                {
                    mc.Panel.GetComponent<CanvasGroup>().DOFade(0, 0.3f).OnComplete(() =>
                    {
                        mc.Close();
                        // This is cleared only after the fade ends, so a press during the toast's
                        // lifetime counts as the confirming press.
                        isExiting = false;
                    });
                });
            }
            else
            {
                Application.Quit();
            }
      
        }
    }
}

public class X_UnRe
{
    /// <summary>
    /// The id is a timestamp taken at creation, and UndoMgr.AddChild finds entries by it.
    /// </summary>
    public long id=RectTool.GetTimeStamp(true);
    /// <summary>
    /// 层级
    /// </summary>
    public int layer = 0;
    public X_UnRe()
    {
        
    }

    public X_UnRe(Action _action)
    {
        if (_action != null)
        {
            this.action = _action;
        }
    }

    private Action action;
    public void Add(Action _action = null)
    {
        if (_action != null)
        {
            action = _action;
        }

        X_SingletonMonoBehaviour<UndoMgr>.Instance.Add(this);
    }
    public void Remove()
    {
        if (action != null)
        {
            action();
        }
        X_SingletonMonoBehaviour<UndoMgr>.Instance.Remove(this);
    }
    List<X_UnRe> unRes=new List<X_UnRe>();

    public void AddChild(X_UnRe x_UnRe)
    {
        x_UnRe.layer = layer + 1;
        unRes.Add(x_UnRe);
    }

    public void RemoveChild(X_UnRe x_UnRe)
    {
        
        unRes.Remove(x_UnRe);
        
    }
}
