/*
 * Wraps one X_Message for a window and copies layout and open/close options onto it. X_UIDo fills
 * in these settings and passes the command to X_UIEnterMgr. Clear closes the window named by the
 * message through X_UIManager. currMes starts as an empty-named message, so the setters work
 * before Init is called.
 */
using UnityEngine;

public class X_UICommand : X_ICommand
{
    public X_Message currMes = new X_Message();
    public void Init(X_Message msg)
    {
        currMes = msg;
    }

    public object MsgBody()
    {
        return currMes.Body;
    }

    public virtual void Clear()
    {
        if (currMes != null)
        {
            X_Singleton<X_UIManager>.Instance.CloseUI(currMes.CurrName, true);
        }
    }

    public void SetIsShowOther(bool isShowOther)
    {
        currMes.OtherEnabled = isShowOther;
    }

    /// <summary>
    /// The argument order matches X_UIDo.UISet: rootDisable, rootDisableDoing, resetInit, otherdel,
    /// beforeClose.
    /// </summary>
    public void SetDelOpen(bool rootDisable, bool rootDisableDoing,bool resetInit,  bool otherdel, bool beforeClose)
    {
        currMes.RootDisable = rootDisable;
        currMes.RootDisableDoing = rootDisableDoing;
        currMes.ResetInit = resetInit;
        currMes.OtherDel = otherdel;
        currMes.BeforeClose = beforeClose;
    }

    public void UIInit(X_UIAnchorType at, X_UIHierarchyType ht, X_UIMoveType pt, bool _rootDisable = false, bool resetInit = false)
    {
        // Returns without effect when no message is set; otherwise the three layout values are
        // written.
        if (currMes == null)
        {
            return;
        }
        currMes.HierarchyType = ht;
        currMes.AnchorType = at;
        currMes.UIMoveType = pt;
    }

}
