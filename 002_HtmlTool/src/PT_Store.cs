/*
 * A store page built on PT_Web: Start adds 1 to the base filter and sets the base flags. While it
 * is enabled the status bar is hidden, and it is restored on disable. The back button and
 * ShouldClose both return to the previous UI.
 */
using DG.Tweening;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

public class PT_Store : PT_Web
{
    public const string UIName = "pt_store";
    public UnityEngine.UI.Button backB;
    protected override void Start()
    {
        base.Start();
        filter.Add(1);
        isWebed = false;
        isGoBackUnity = true;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        backB.onClick.AddListener(() =>
        {
            OnBack();
        });
        X_SingletonMonoBehaviour<AppStatusBar>.Instance.Set(AndroidStatusBar.States.Hidden);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        backB.onClick.RemoveAllListeners();
        X_SingletonMonoBehaviour<AppStatusBar>.Instance.ToStart();
    }
    void OnBack()
    {
        X_Singleton<X_UIEnterMgr>.Instance.Undo();
    }
    public override void ShouldClose()
    {
        // Runs the base close handling first, then leaves the screen the same way the back button
        // does.
        base.ShouldClose();
        OnBack();
    }
}
