/*
 * Holds a named message with an arbitrary body, plus layout and open/close flags for one UI
 * window, filled in by X_UICommand and read through virtual properties. The name given at
 * construction is the key that X_UICommand passes to X_UIManager when closing the window. Every
 * property is a plain get/set over its backing field, so a subclass can override any of them. The
 * defaults describe a stretched panel with no move effect, and RootDisableDoing is the one flag
 * that starts true.
 */
using UnityEngine;

public class X_Message : X_IMessage
{
    private string m_Name;

    private object m_body;
    /// <summary>
    /// Chains to the two-argument constructor with a null body; the empty default name is what
    /// X_UICommand's field initializer gets.
    /// </summary>
    public X_Message(string name = "") : this(name, null) { }
    /// <summary>
    /// A public field rather than a property; X_UIDo.UISetInitWait writes it directly.
    /// </summary>
    public float initWait = 0;
    X_UIHierarchyType hierarchyType = X_UIHierarchyType.panel;
    X_UIAnchorType anchorType = X_UIAnchorType.stretchAll;
    X_UIMoveType uiMoveType = X_UIMoveType.None;

    bool otherEnabled = false;
    bool otherDel = false;
    bool resetInit = false;
    bool beforeClose = false;
    bool rootDisable = false;
    /// <summary>
    /// Unlike the other flags this starts true, matching the default for rootDisableDoing in
    /// X_UIDo.UISet.
    /// </summary>
    bool rootDisableDoing = true;

    public X_Message(string name, object classobj)
    {
        m_Name = name;
        this.Body = classobj;
    }

    public virtual string CurrName
    {
        get
        {
            return m_Name;
        }

        set
        {
            m_Name = value;
        }
    }

    public virtual object Body
    {
        get
        {
            return m_body;
        }

        set
        {
            m_body = value;
        }
    }

    /// <summary>
    /// Returns a fixed label without appending the name or body.
    /// </summary>
    public override string ToString()
    {
        return "Notification Name: ";
    }

    public virtual X_UIHierarchyType HierarchyType
    {
        get
        {
            return hierarchyType;
        }

        set
        {
            hierarchyType = value;
        }
    }

    public virtual X_UIAnchorType AnchorType
    {
        get
        {
            return anchorType;
        }

        set
        {
            anchorType = value;
        }
    }

    public virtual X_UIMoveType UIMoveType
    {
        get
        {
            return uiMoveType;
        }

        set
        {
            uiMoveType = value;
        }
    }

    public virtual bool OtherEnabled
    {
        get
        {
            return otherEnabled;
        }

        set
        {
            otherEnabled = value;
        }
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


    public virtual bool RootDisable
    {
        get
        {
            return rootDisable;
        }

        set
        {
            rootDisable = value;
        }
    }


    public virtual bool RootDisableDoing
    {
        get
        {
            return rootDisableDoing;
        }

        set
        {
            rootDisableDoing = value;
        }
    }



    public virtual bool BeforeClose
    {
        get
        {
            return beforeClose;
        }

        set
        {
            beforeClose = value;
        }
    }



}
