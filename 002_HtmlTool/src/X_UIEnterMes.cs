/*
 * Carries the transition options for entering a window: a delay, an optional callback to run
 * later, and the otherDel, bDel, bEnabled and resetInit flags. X_UIDo.UISetB builds and updates
 * it, and it is handed to X_UIEnterMgr together with the command. The callback and the delay/flag
 * values come from separate constructors and setters, so after creation either one can be changed
 * without clearing the other.
 */
using System;
using UnityEngine;
using DG.Tweening;

/// <summary> 窗口跳跃命令 

public class X_UIEnterMes
{
    public Action openLaterAct;
    bool otherDel = false;
    bool resetInit = false;
    bool bEnabled = false;
    bool bDel = false;
    float openLaterTime = 0;
    /// <summary>
    /// Leaves the delay at 0 and every flag false.
    /// </summary>
    public X_UIEnterMes(Action _openLaterAct)
    {
        this.openLaterAct = _openLaterAct;
    }
    public X_UIEnterMes(float openLaterTime = 0f, bool otherDel = false, bool bDel = false, bool bEnabled = false, bool resetInit = false)
    {
        this.openLaterTime = openLaterTime;
        this.otherDel = otherDel;
        this.resetInit = resetInit;
        this.bEnabled = bEnabled;
        this.bDel = bDel;
    }

    /// <summary>
    /// Overwrites every value, and any argument left out falls back to its default; openLaterAct is
    /// kept.
    /// </summary>
    public void SetMes(float openLaterTime = 0f, bool otherDel = false, bool bDel = false, bool bEnabled = false, bool resetInit = false)
    {
        this.openLaterTime = openLaterTime;
        this.otherDel = otherDel;
        this.resetInit = resetInit;
        this.bEnabled = bEnabled;
        this.bDel = bDel;
    }

    public void SetOpenLaterAct(Action _openLaterAct)
    {
        this.openLaterAct = _openLaterAct;
    }

    public virtual bool OtherDel
    {
        get
        {
            return otherDel;
        }

        set
        {
            otherDel = value;
        }
    }


    public virtual bool ResetInit
    {
        get
        {
            return resetInit;
        }

        set
        {
            resetInit = value;
        }
    }


    public virtual bool BEnabled
    {
        get
        {
            return bEnabled;
        }

        set
        {
            bEnabled = value;
        }
    }


    public virtual bool BDel
    {
        get
        {
            return bDel;
        }

        set
        {
            bDel = value;
        }
    }


    public virtual float OpenLaterTime
    {
        get
        {
            return openLaterTime;
        }

        set
        {
            openLaterTime = value;
        }
    }


}
