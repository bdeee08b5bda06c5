/*
 * Declares two plain data classes whose properties read or write a private backing field. When the
 * static DelegateBridge for an accessor is set, that bridge handles the call instead.
 * ralvilionewtextmest pairs an int id, marked primary key and not null, with one string.
 * ralviliolable holds a name and a url string. The constructors do nothing beyond running an
 * optional bridge, so fields start at 0 or null.
 */
using IL;
using UnityEngine;
using UnityEngine.UI;

//数据库
public class ralvilionewtextmest
{
    private int _id;

    /// <summary>
    /// There is one bridge per accessor, so patching the getter does not change the setter, and the
    /// reverse also holds.
    /// </summary>
    private static DelegateBridge __Hotfix_get_id;
    private static DelegateBridge __Hotfix_set_id;

    /// <summary>
    /// Marked as the row's primary key and not null; since it is an int, an unset id reads as 0.
    /// </summary>
    [PrimaryKey, NotNull]
    public int id
    {
        get
        {
            // The bridge is copied into a local before the null check, so the check and the call
            // use the same delegate even if the static field changes in between.
            IL.DelegateBridge __Hotfix_get_id = ralvilionewtextmest.__Hotfix_get_id;
            if (__Hotfix_get_id != null)
            {
                return __Hotfix_get_id.__Gen_Delegate_Imp60(this);
            }
            return _id;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_id = ralvilionewtextmest.__Hotfix_set_id;
            if (__Hotfix_set_id != null)
            {
                __Hotfix_set_id.__Gen_Delegate_Imp49(this, value);
            }
            else
            {
                _id = value;
            }
        }
    }

    private string _ralvilionewtextmes;

    private static DelegateBridge __Hotfix_get_ralvilionewtextmes;
    private static DelegateBridge __Hotfix_set_ralvilionewtextmes;

    /// <summary>
    /// When a getter bridge is set, its result is returned and the backing field is never read.
    /// </summary>
    public string ralvilionewtextmes
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_ralvilionewtextmes = ralvilionewtextmest.__Hotfix_get_ralvilionewtextmes;
            if (__Hotfix_get_ralvilionewtextmes != null)
            {
                return __Hotfix_get_ralvilionewtextmes.__Gen_Delegate_Imp23(this);
            }
            return _ralvilionewtextmes;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_ralvilionewtextmes = ralvilionewtextmest.__Hotfix_set_ralvilionewtextmes;
            if (__Hotfix_set_ralvilionewtextmes != null)
            {
                // With a patch present, _ralvilionewtextmes is not assigned here.
                __Hotfix_set_ralvilionewtextmes.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _ralvilionewtextmes = value;
            }
        }
    }

    private static DelegateBridge _c__Hotfix_ctor;

    /// <summary>
    /// With no bridge set, the constructor leaves _id at 0 and the string at null.
    /// </summary>
    public ralvilionewtextmest()
    {
        IL.DelegateBridge __Hotfix_ctor = _c__Hotfix_ctor;
        if (__Hotfix_ctor != null)
        {
            __Hotfix_ctor.__Gen_Delegate_Imp10(this);
        }
    }
}

//服务器返回生活家列表--生活家文章
public class ralviliolable
{
    private string _name;

    private static DelegateBridge __Hotfix_get_name;
    private static DelegateBridge __Hotfix_set_name;

    /// <summary>
    /// name and url are independent strings; nothing here checks them for null or empty values, or
    /// ties one to the other.
    /// </summary>
    public string name
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_name = ralviliolable.__Hotfix_get_name;
            if (__Hotfix_get_name != null)
            {
                return __Hotfix_get_name.__Gen_Delegate_Imp23(this);
            }
            return _name;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_name = ralviliolable.__Hotfix_set_name;
            if (__Hotfix_set_name != null)
            {
                __Hotfix_set_name.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _name = value;
            }
        }
    }


    private string _url;

    private static DelegateBridge __Hotfix_get_url;
    private static DelegateBridge __Hotfix_set_url;

    public string url
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_url = ralviliolable.__Hotfix_get_url;
            if (__Hotfix_get_url != null)
            {
                return __Hotfix_get_url.__Gen_Delegate_Imp23(this);
            }
            return _url;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_url = ralviliolable.__Hotfix_set_url;
            if (__Hotfix_set_url != null)
            {
                __Hotfix_set_url.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _url = value;
            }
        }
    }

    private static DelegateBridge _c__Hotfix_ctor;

    /// <summary>
    /// An instance built without a bridge has name and url both null.
    /// </summary>
    public ralviliolable()
    {
        IL.DelegateBridge __Hotfix_ctor = _c__Hotfix_ctor;
        if (__Hotfix_ctor != null)
        {
            __Hotfix_ctor.__Gen_Delegate_Imp10(this);
        }
    }
}	
