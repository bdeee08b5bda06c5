/*
 * Holds one article as a flat row for local storage, with every column a string. Rect turns an
 * shjarticle into such a row: twelve fields are copied as they are, and the three list fields
 * become JSON text through Newtonsoft.Json, so the whole row is plain strings. article_id carries
 * the SQLite4Unity3d primary key and not-null attributes, while id is an ordinary column. Each
 * accessor, the constructor and Rect defer to a static DelegateBridge when one is set, and
 * otherwise work on the private backing fields.
 */
using IL;
using Newtonsoft.Json;
using SQLite4Unity3d;

//生活家详情本地存储
public class shjarticlet
{
    /// <summary>
    /// The constructor does not set this, so it is null until Rect or a caller assigns it.
    /// </summary>
    private string _article_id;

    private static DelegateBridge __Hotfix_get_article_id;
    private static DelegateBridge __Hotfix_set_article_id;

    /// <summary>
    /// As the primary key, article_id identifies one row, and two rows with the same value cannot
    /// both be in the table. It is a string, so "1" and "01" count as different keys.
    /// </summary>
    [NotNull, PrimaryKey]
    public string article_id
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_article_id = shjarticlet.__Hotfix_get_article_id;
            if (__Hotfix_get_article_id != null)
            {
                return __Hotfix_get_article_id.__Gen_Delegate_Imp23(this);
            }
            return _article_id;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_article_id = shjarticlet.__Hotfix_set_article_id;
            if (__Hotfix_set_article_id != null)
            {
                __Hotfix_set_article_id.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _article_id = value;
            }
        }
    }


    /// <summary>
    /// This is a separate column from article_id. Rect copies shjarticle.id into it unchanged, and
    /// it carries no key or not-null attribute.
    /// </summary>
    private string _id;

    private static DelegateBridge __Hotfix_get_id;
    private static DelegateBridge __Hotfix_set_id;

    public string id
    {
        get
        {
            // As in every getter here, the bridge is read into a local first, so the null check
            // and the call see the same delegate.
            IL.DelegateBridge __Hotfix_get_id = shjarticlet.__Hotfix_get_id;
            if (__Hotfix_get_id != null)
            {
                return __Hotfix_get_id.__Gen_Delegate_Imp23(this);
            }
            return _id;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_id = shjarticlet.__Hotfix_set_id;
            if (__Hotfix_set_id != null)
            {
                __Hotfix_set_id.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _id = value;
            }
        }
    }

    private string _cat_id;

    private static DelegateBridge __Hotfix_get_cat_id;
    private static DelegateBridge __Hotfix_set_cat_id;

    /// <summary>
    /// Rect copies this straight from the source article, and no check ties it to cat_name.
    /// </summary>
    public string cat_id
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_cat_id = shjarticlet.__Hotfix_get_cat_id;
            if (__Hotfix_get_cat_id != null)
            {
                return __Hotfix_get_cat_id.__Gen_Delegate_Imp23(this);
            }
            return _cat_id;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_cat_id = shjarticlet.__Hotfix_set_cat_id;
            if (__Hotfix_set_cat_id != null)
            {
                __Hotfix_set_cat_id.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _cat_id = value;
            }
        }
    }

    private string _author;

    private static DelegateBridge __Hotfix_get_author;
    private static DelegateBridge __Hotfix_set_author;

    /// <summary>
    /// Rect copies author and author_email independently, so either may be null while the other is
    /// set.
    /// </summary>
    public string author
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_author = shjarticlet.__Hotfix_get_author;
            if (__Hotfix_get_author != null)
            {
                return __Hotfix_get_author.__Gen_Delegate_Imp23(this);
            }
            return _author;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_author = shjarticlet.__Hotfix_set_author;
            if (__Hotfix_set_author != null)
            {
                __Hotfix_set_author.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _author = value;
            }
        }
    }

    /// <summary>
    /// Kept as plain text; Rect neither checks nor reformats it.
    /// </summary>
    private string _author_email;

    private static DelegateBridge __Hotfix_get_author_email;
    private static DelegateBridge __Hotfix_set_author_email;

    public string author_email
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_author_email = shjarticlet.__Hotfix_get_author_email;
            if (__Hotfix_get_author_email != null)
            {
                return __Hotfix_get_author_email.__Gen_Delegate_Imp23(this);
            }
            return _author_email;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_author_email = shjarticlet.__Hotfix_set_author_email;
            if (__Hotfix_set_author_email != null)
            {
                __Hotfix_set_author_email.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _author_email = value;
            }
        }
    }

    private string _article_type;

    private static DelegateBridge __Hotfix_get_article_type;
    private static DelegateBridge __Hotfix_set_article_type;

    /// <summary>
    /// Stored as text exactly as the source gives it; no value range is checked here.
    /// </summary>
    public string article_type
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_article_type = shjarticlet.__Hotfix_get_article_type;
            if (__Hotfix_get_article_type != null)
            {
                return __Hotfix_get_article_type.__Gen_Delegate_Imp23(this);
            }
            return _article_type;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_article_type = shjarticlet.__Hotfix_set_article_type;
            if (__Hotfix_set_article_type != null)
            {
                __Hotfix_set_article_type.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _article_type = value;
            }
        }
    }

    private string _file_url;

    private static DelegateBridge __Hotfix_get_file_url;
    private static DelegateBridge __Hotfix_set_file_url;

    /// <summary>
    /// Rect copies this as is, and nothing here validates the string's format.
    /// </summary>
    public string file_url
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_file_url = shjarticlet.__Hotfix_get_file_url;
            if (__Hotfix_get_file_url != null)
            {
                return __Hotfix_get_file_url.__Gen_Delegate_Imp23(this);
            }
            return _file_url;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_file_url = shjarticlet.__Hotfix_set_file_url;
            if (__Hotfix_set_file_url != null)
            {
                __Hotfix_set_file_url.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _file_url = value;
            }
        }
    }

    private string _description;

    private static DelegateBridge __Hotfix_get_description;
    private static DelegateBridge __Hotfix_set_description;

    /// <summary>
    /// description and content are separate columns; Rect fills each from its own field on
    /// shjarticle.
    /// </summary>
    public string description
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_description = shjarticlet.__Hotfix_get_description;
            if (__Hotfix_get_description != null)
            {
                return __Hotfix_get_description.__Gen_Delegate_Imp23(this);
            }
            return _description;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_description = shjarticlet.__Hotfix_set_description;
            if (__Hotfix_set_description != null)
            {
                __Hotfix_set_description.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _description = value;
            }
        }
    }

    private string _title;

    private static DelegateBridge __Hotfix_get_title;
    private static DelegateBridge __Hotfix_set_title;

    /// <summary>
    /// Rect fills this from shjarticle.title; nothing here trims it or checks it for empty values.
    /// </summary>
    public string title
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_title = shjarticlet.__Hotfix_get_title;
            if (__Hotfix_get_title != null)
            {
                return __Hotfix_get_title.__Gen_Delegate_Imp23(this);
            }
            return _title;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_title = shjarticlet.__Hotfix_set_title;
            if (__Hotfix_set_title != null)
            {
                __Hotfix_set_title.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _title = value;
            }
        }
    }

    private string _cat_name;

    private static DelegateBridge __Hotfix_get_cat_name;
    private static DelegateBridge __Hotfix_set_cat_name;

    public string cat_name
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_cat_name = shjarticlet.__Hotfix_get_cat_name;
            if (__Hotfix_get_cat_name != null)
            {
                return __Hotfix_get_cat_name.__Gen_Delegate_Imp23(this);
            }
            return _cat_name;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_cat_name = shjarticlet.__Hotfix_set_cat_name;
            if (__Hotfix_set_cat_name != null)
            {
                __Hotfix_set_cat_name.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _cat_name = value;
            }
        }
    }

    private string _add_time;

    private static DelegateBridge __Hotfix_get_add_time;
    private static DelegateBridge __Hotfix_set_add_time;

    /// <summary>
    /// add_time stays a string and is never parsed to a date in this class, so its format is
    /// whatever the source article held.
    /// </summary>
    public string add_time
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_add_time = shjarticlet.__Hotfix_get_add_time;
            if (__Hotfix_get_add_time != null)
            {
                return __Hotfix_get_add_time.__Gen_Delegate_Imp23(this);
            }
            return _add_time;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_add_time = shjarticlet.__Hotfix_set_add_time;
            if (__Hotfix_set_add_time != null)
            {
                __Hotfix_set_add_time.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _add_time = value;
            }
        }
    }

    private string _content;

    private static DelegateBridge __Hotfix_get_content;
    private static DelegateBridge __Hotfix_set_content;

    /// <summary>
    /// Holds the article body copied from shjarticle.content, in whatever markup it arrived;
    /// nothing in this class converts it.
    /// </summary>
    public string content
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_content = shjarticlet.__Hotfix_get_content;
            if (__Hotfix_get_content != null)
            {
                return __Hotfix_get_content.__Gen_Delegate_Imp23(this);
            }
            return _content;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_content = shjarticlet.__Hotfix_set_content;
            if (__Hotfix_set_content != null)
            {
                __Hotfix_set_content.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _content = value;
            }
        }
    }

    private string _lable_list;

    private static DelegateBridge __Hotfix_get_lable_list;
    private static DelegateBridge __Hotfix_set_lable_list;

    /// <summary>
    /// Unlike the plain columns, this holds JSON text that Rect produces from
    /// shjarticle.lable_list. The text has to be deserialized before it can be used as a list
    /// again.
    /// </summary>
    public string lable_list
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_lable_list = shjarticlet.__Hotfix_get_lable_list;
            if (__Hotfix_get_lable_list != null)
            {
                return __Hotfix_get_lable_list.__Gen_Delegate_Imp23(this);
            }
            return _lable_list;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_lable_list = shjarticlet.__Hotfix_set_lable_list;
            // When a setter bridge is set, the backing field keeps its old value, so a later get
            // returns that value unless the getter bridge supplies another.
            if (__Hotfix_set_lable_list != null)
            {
                __Hotfix_set_lable_list.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _lable_list = value;
            }
        }
    }

    private string _relate_list;

    private static DelegateBridge __Hotfix_get_relate_list;
    private static DelegateBridge __Hotfix_set_relate_list;

    /// <summary>
    /// Holds the JSON text of shjarticle.relate_list, written by Rect with the same serializer as
    /// the other list columns.
    /// </summary>
    public string relate_list
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_relate_list = shjarticlet.__Hotfix_get_relate_list;
            if (__Hotfix_get_relate_list != null)
            {
                return __Hotfix_get_relate_list.__Gen_Delegate_Imp23(this);
            }
            return _relate_list;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_relate_list = shjarticlet.__Hotfix_set_relate_list;
            if (__Hotfix_set_relate_list != null)
            {
                __Hotfix_set_relate_list.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _relate_list = value;
            }
        }
    }

    private string _goods_list;

    private static DelegateBridge __Hotfix_get_goods_list;
    private static DelegateBridge __Hotfix_set_goods_list;

    /// <summary>
    /// Holds the JSON text of shjarticle.goods_list; like the other two list columns, reading it
    /// back needs deserialization.
    /// </summary>
    public string goods_list
    {
        get
        {
            IL.DelegateBridge __Hotfix_get_goods_list = shjarticlet.__Hotfix_get_goods_list;
            if (__Hotfix_get_goods_list != null)
            {
                return __Hotfix_get_goods_list.__Gen_Delegate_Imp23(this);
            }
            return _goods_list;
        }

        set
        {
            IL.DelegateBridge __Hotfix_set_goods_list = shjarticlet.__Hotfix_set_goods_list;
            if (__Hotfix_set_goods_list != null)
            {
                __Hotfix_set_goods_list.__Gen_Delegate_Imp21(this, value);
            }
            else
            {
                _goods_list = value;
            }
        }
    }


    /// <summary>
    /// This bridge is separate from the accessor bridges. When it is set, Rect returns whatever it
    /// produces and skips all the copying below.
    /// </summary>
    private static DelegateBridge __Hotfix_Rect;

    /// <summary>
    /// The object initializer runs the constructor first, then each property setter in the listed
    /// order, so every assignment passes through that setter's bridge check. _item must not be
    /// null, because reading its members would throw. SerializeObject turns a two-entry list into a
    /// JSON array text with two elements, an empty list into "[]" and a null list into the text
    /// "null".
    /// </summary>
    public static shjarticlet Rect(shjarticle _item)
    {
        IL.DelegateBridge __Hotfix_Rect = shjarticlet.__Hotfix_Rect;
        if (__Hotfix_Rect != null)
        {
            return __Hotfix_Rect.__Gen_Delegate_Imp188(_item);
        }
        // The twelve string fields are assigned by reference as they stand; only lable_list,
        // relate_list and goods_list go through JsonConvert.
        return new shjarticlet()
        {
            id = _item.id,
            article_id = _item.article_id,
            cat_id = _item.cat_id,
            author = _item.author,
            author_email = _item.author_email,
            article_type = _item.article_type,
            file_url = _item.file_url,
            description = _item.description,
            title = _item.title,
            cat_name = _item.cat_name,
            add_time = _item.add_time,
            content = _item.content,
            lable_list = JsonConvert.SerializeObject(_item.lable_list),
            relate_list = JsonConvert.SerializeObject(_item.relate_list),
            goods_list = JsonConvert.SerializeObject(_item.goods_list),
        };
    }

    private static DelegateBridge _c__Hotfix_ctor;

    /// <summary>
    /// Without a bridge, the constructor sets nothing, so every column starts null until an
    /// initializer such as the one in Rect fills it.
    /// </summary>
    public shjarticlet()
    {
        IL.DelegateBridge __Hotfix_ctor = _c__Hotfix_ctor;
        if (__Hotfix_ctor != null)
        {
            __Hotfix_ctor.__Gen_Delegate_Imp10(this);
        }
    }
}
