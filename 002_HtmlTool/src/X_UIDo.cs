/*
 * Fluent builder component that assembles a window request and submits it. Each setter returns
 * this so calls chain, and UIEnter passes the accumulated X_UICommand and the optional
 * X_UIEnterMes to X_UIEnterMgr. Message should come before the flag setters, because it replaces
 * currMes and so drops any values set on the previous message. The X_UIEnterMes is created by the
 * first UISetB call and updated in place afterwards. Del removes only this component, not its
 * GameObject.
 */
using System;
using UnityEngine;

/// <summary> 调用窗口命令
public class X_UIDo : MonoBehaviour
{
    X_UICommand _uICommand = new X_UICommand();
    X_UIEnterMes _uIEnterMes;

    public X_UIDo UICommand(X_UICommand uICommand)
    {
        // Shares the other command's message object instead of copying it, so later setters here
        // also change that command's message; a null argument keeps the current message.
        if (uICommand != null)
            _uICommand.currMes = uICommand.currMes;
        return this;
    }

    public X_UIDo Message(string name, object classobject = null)
    {
        _uICommand.currMes = new X_Message(name, classobject);
        return this;
    }

    public X_UIDo UISetInitWait(float initWait = 0f)
    {
        if (_uICommand != null)
            _uICommand.currMes.initWait = initWait;
        return this;
    }

    public X_UIDo UISet(bool rootDisable = false, bool rootDisableDoing = true, bool resetInit = false, bool otherdel = false, bool bClose = false)
    {
        _uICommand.SetDelOpen(rootDisable, rootDisableDoing, resetInit, otherdel, bClose);
        return this;
    }

    public X_UIDo UISetIsShowOther(bool isShowOther = false)
    {
        _uICommand.SetIsShowOther(isShowOther);
        return this;
    }

    public X_UIDo UISetB(float openLaterTime = 0f, bool bDel = false, bool bEnabled = false, bool resetInit = false)
    {
        if (_uIEnterMes != null)
        {
            // The otherDel argument is always passed false from here.
            _uIEnterMes.SetMes(openLaterTime, false, bDel, bEnabled, resetInit);
        }
        else
        {
            _uIEnterMes = new X_UIEnterMes(openLaterTime, false, bDel, bEnabled, resetInit);
        }
        return this;
    }
    public X_UIDo UISetB(Action openLateract)
    {
        if (_uIEnterMes != null)
        {
            // Replaces only the callback, so the delay and flags from the other overload stay as
            // they were.
            _uIEnterMes.SetOpenLaterAct(openLateract);
        }
        else
        {
            _uIEnterMes = new X_UIEnterMes(openLateract);
        }
        return this;
    }

    public X_UIDo UIInit(X_UIAnchorType at, X_UIHierarchyType ht, X_UIMoveType pt)
    {
        _uICommand.UIInit(at, ht, pt);
        return this;
    }

    public X_UIDo UIEnter(bool push = true)
    {
        // _uIEnterMes is still null here if UISetB was never called; push is forwarded unchanged.
        X_Singleton<X_UIEnterMgr>.Instance.Enter(_uICommand, _uIEnterMes, push);
        return this;
    }

    public void Del()
    {
        Destroy(this);
    }


}
