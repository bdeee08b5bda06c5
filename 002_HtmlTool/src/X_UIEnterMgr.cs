/*
 * Keeps a stack of screen commands and drives screen changes from it. Enter records the new
 * command and shows it, treating the previous top as the screen being left. Undo pops the top and
 * shows the one beneath with the reverse slide. ExecuteX0 opens the panel through X_UIManager and
 * waits out its open delay, then ExecuteX1 runs the slide or plain switch before EnterEnd closes
 * or hides other panels.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class X_UIEnterMgr : X_Singleton<X_UIEnterMgr> {

    /// <summary>
    /// The top is the screen shown now; the bottom entry acts as a root that Undo and Clear never
    /// remove.
    /// </summary>
    public Stack<X_ICommand> x_ICommands = new Stack<X_ICommand>();

    public void Enter(X_ICommand x_ICommand, X_UIEnterMes em = null, bool push = true) {
        if (x_ICommand == null) {
            return;
        }
        // The previous top is read before the push, so DoEnter gets the screen being left, or null
        // on an empty stack.
        X_ICommand ma = null;
        if (x_ICommands.Count > 0) {
            ma = x_ICommands.Peek();
        }
        // With push false the command is shown but not recorded, so a later Undo goes back past
        // it.
        if (push) {
            x_ICommands.Push(x_ICommand);
        }
        DoEnter(ma, x_ICommand, em);
    }

    public bool Undo() {
        // One entry or fewer means only the root is left, so there is nothing to go back to.
        if (x_ICommands.Count <= 1) {
            return false;
        }
        X_ICommand x_ICommand = x_ICommands.Pop();
        if (x_ICommand != null) {
            // Passed as (popped, new top), so the popped screen's slide is reversed: a screen
            // entered with Left is left with Right.
            DoEnter(x_ICommand, x_ICommands.Peek(), null, false);
        } else {
            return false;
        }
        return true;
    }

    public void Clear() {
        int b = 0;
        // Pops down to one entry, keeping the root as the previous screen for later calls.
        while (x_ICommands.Count > 1) {
            x_ICommands.Pop();
            b++;
        }
    }

    private void DoEnter(X_ICommand a, X_ICommand b, X_UIEnterMes em, bool enter = true) {
        X_UICommand ma = a as X_UICommand;
        X_UICommand mb = b as X_UICommand;
        // b must be an X_UICommand because its currMes is read unchecked; a may be null only when
        // entering.
        var moveType = mb.currMes.UIMoveType;
        if (!enter) {
            if (a == null && b != null) {
                moveType = GetInverse(mb.currMes.UIMoveType);
            } else {
                moveType = GetInverse(ma.currMes.UIMoveType);
            }
        }
        ExecuteX0(enter, a == null ? null : ma, mb, em, moveType);
    }

    /// <summary>
    /// Init runs only when entering with ResetInit set, after initWait seconds. The open delay is
    /// em.OpenLaterTime, or 0 when em is null as on Undo. If OpenUI reports no panel, nothing
    /// further happens.
    /// </summary>
    void ExecuteX0(bool enter, X_UICommand ma, X_UICommand mb,  X_UIEnterMes em, X_UIMoveType moveType) {
        X_UIManager.Instance.OpenUI(mb.currMes.CurrName, mb.currMes.AnchorType, mb.currMes.HierarchyType, moveType, (ui => {
            if (ui != null) {
                ui.mCommand = mb;
                if (enter) {
                    if (mb.currMes.ResetInit) {
                        DombInit(mb.currMes.initWait, () =>
                        {
                            ui.Init();
                        });
                    }
                }
                var b = 0f;
                if (em != null) {
                    b = em.OpenLaterTime;
                }
                ui.OpenUILater(b, () => {
                    if (em != null) {
                        em.openLaterAct?.Invoke();
                    }
                    ExecuteX1(enter, ma == null ? null : ma.currMes, mb.currMes, em, moveType, ui);
                });
            }
        }));
    }

    async void DombInit(float t, System.Action action) {
        await new WaitForSeconds(t);
        action();
    }

    void ExecuteX1(bool enter, X_Message ma, X_Message mb, X_UIEnterMes em, X_UIMoveType moveType, X_UIBase uibase) {
        // Any direction but Default slides the window over 0.3 seconds and finishes in its
        // callback: EnterEnd runs, the panel returns to local position zero, then MoveUILater
        // runs.
        if (moveType != X_UIMoveType.Default) {
            X_WindowManager.Instance.MoveWindow(() =>
            {
                EnterEnd(ma, mb, em);
                uibase.transform.localPosition = Vector2.zero;
                UIDidmb(mb);
            }, !enter, .3f, true);
            
        } else {
            // Without a slide, a screen being left whose message sets BeforeClose gets
            // BeforeCloseUI before EnterEnd.
            if(ma != null){
                if(ma.BeforeClose){
                    var ui = X_UIManager.Instance.GetUI(ma.CurrName);
                    if(ui != null){
                        ui.BeforeCloseUI(null);
                    }
                }
            }
            EnterEnd(ma, mb, em);
        }
    }

    void UIDidmb(X_Message mb) {
        var ui = X_UIManager.Instance.GetUI(mb.CurrName);
        if (ui != null) {
            ui.MoveUILater(null);
        }
    }

    void EnterEnd(X_Message ma, X_Message mb,  X_UIEnterMes em) {
        // The screen being left is closed only when a message exists and BEnabled is false; with
        // no message it stays open. Re-entering the same screen (home after the stack is cleared)
        // leaves nothing to close.
        if(ma != null&&em!=null&&ma.CurrName!=mb.CurrName){
            if (!em.BEnabled) {
                X_UIManager.Instance.CloseUI(ma.CurrName, em == null ? true : em.BDel);
            }
        }
        if (em != null) {
            // OtherDel and a false OtherEnabled both call SetAllChildTransBy on the new screen's
            // hierarchy, listing its own name as the one left out.
            if (em.OtherDel) {
                X_WindowManager.SetAllChildTransBy(mb.HierarchyType, false, true, new List<string>() { mb.CurrName });
            }
        }
        if (!mb.OtherEnabled) {
            X_WindowManager.SetAllChildTransBy(mb.HierarchyType, mb.OtherEnabled, false, new List<string>() { mb.CurrName });
        }
        RootDisable(mb.RootDisable, mb.RootDisableDoing);
    }

    void RootDisable(bool rootDisable, bool rootDisabledoing = true) {
        X_SingletonMonoBehaviour<X_WindowManager>.Instance.SetRootDisable(rootDisable, rootDisabledoing);
    }

    /// <summary>
    /// Left and Right swap, and Top and Bottom swap; any other value becomes Default, which
    /// ExecuteX1 treats as no slide.
    /// </summary>
    X_UIMoveType GetInverse(X_UIMoveType moveType) {
        X_UIMoveType a = X_UIMoveType.Default;
        switch (moveType) {
            case X_UIMoveType.Left:
                a = X_UIMoveType.Right;
                break;
            case X_UIMoveType.Right:
                a = X_UIMoveType.Left;
                break;
            case X_UIMoveType.Top:
                a = X_UIMoveType.Bottom;
                break;
            case X_UIMoveType.Bottom:
                a = X_UIMoveType.Top;
                break;
            default:
                break;
        }
        return a;
    }

    /// <summary>
    /// Flips enter for Right and Top and keeps it otherwise: enter true with Right gives false.
    /// </summary>
    private bool GetFB(bool enter, X_UIMoveType moveType) {
        bool b = enter;
        switch (moveType) {
            case X_UIMoveType.Right:
                b = !b;
                break;
            case X_UIMoveType.Top:
                b = !b;
                break;
            default:
                break;
        }
        return b;
    }


}

public class X_UIEnum {}
