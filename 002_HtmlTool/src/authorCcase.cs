/*
 * Data holders for case records. authorCcase and authorPcase each have a static Rect that builds
 * an instance from an authorccaset or authorpcaset source. Rect copies the string fields and
 * parses attr from a JSON array string into a list of strings. authorCcaseL wraps a list of
 * authorCcase, and its static Rect maps such a list through authorccaset.Rect. Every property is a
 * plain get/set over a backing field with no checks.
 */
using System.Collections.Generic;



using Newtonsoft.Json;

public class authorCcaseL
{
    private List<authorCcase> _list;
    public List<authorCcase> list
    {
        get
        {
            return _list;
        }
        set
        {
            _list = value;
        }
    }

    /// <summary>
    /// This returns a new list with one converted entry per input, in the same order; an empty list
    /// gives an empty result, and a null list throws when Count is read.
    /// </summary>
    public static List<authorccaset> Rect(List<authorCcase>_list)
    {
        var newList = new List<authorccaset>();

        for (int i = 0; i < _list.Count; i++)
        {
            newList.Add(authorccaset.Rect(_list[i]));
        }

        return newList;
    }
}
public class authorPcase
{
    private string _d_id;
    private string _img_url;
    private List<string> _attr;
    private string _url;
    private string _d_name;
    private string _num;
    public string d_id
    {
        get
        {
            return _d_id;
        }
        set
        {
            _d_id = value;
        }
    }

    public string img_url
    {
        get
        {
            return _img_url;
        }
        set
        {
            _img_url = value;
        }
    }

    public List<string> attr
    {
        get
        {
            return _attr;
        }
        set
        {
            _attr = value;
        }
    }

    public string url
    {
        get
        {
            return _url;
        }
        set
        {
            _url = value;
        }
    }

    public string d_name
    {
        get
        {
            return _d_name;
        }
        set
        {
            _d_name = value;
        }
    }

    public string num
    {
        get
        {
            return _num;
        }
        set
        {
            _num = value;
        }
    }

    /// <summary>
    /// attr is parsed with JsonConvert: a string such as ["a","b"] gives a two-element list,
    /// invalid JSON throws, and a null source object throws a NullReferenceException.
    /// </summary>
    public static authorPcase Rect(authorpcaset _authorcaset)
    {
        return new authorPcase()
        {
            d_id = _authorcaset.d_id,
            img_url = _authorcaset.img_url,
            attr = JsonConvert.DeserializeObject<List<string>>(_authorcaset.attr),
            url = _authorcaset.url,
            d_name = _authorcaset.d_name,
            num = _authorcaset.num
        };
    }
}
public class authorCcase
{
    private string _kj_id;
    private string _kj_name;
    private string _kj_title;
    private string _thumb_url;
    private string _url;
    private string _m_url;
    private string _num;
    private string _img_url;
    /// <summary>
    /// Rect never assigns _id, so id stays null unless it is set through the property.
    /// </summary>
    private string _id;
    private List<string> _attr;
    public string kj_id
    {
        get
        {
            return _kj_id;
        }
        set
        {
            _kj_id = value;
        }
    }

    public string kj_name
    {
        get
        {
            return _kj_name;
        }
        set
        {
            _kj_name = value;
        }
    }

    public string kj_title
    {
        get
        {
            return _kj_title;
        }
        set
        {
            _kj_title = value;
        }
    }

    public string thumb_url
    {
        get
        {
            return _thumb_url;
        }
        set
        {
            _thumb_url = value;
        }
    }

    public string url
    {
        get
        {
            return _url;
        }
        set
        {
            _url = value;
        }
    }

    public string m_url
    {
        get
        {
            return _m_url;
        }
        set
        {
            _m_url = value;
        }
    }

    public string num
    {
        get
        {
            return _num;
        }
        set
        {
            _num = value;
        }
    }

    public string img_url
    {
        get
        {
            return _img_url;
        }
        set
        {
            _img_url = value;
        }
    }

    public string id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }

    public List<string> attr
    {
        get
        {
            return _attr;
        }
        set
        {
            _attr = value;
        }
    }

    /// <summary>
    /// Besides the fields that authorPcase.Rect copies, this also copies kj_title, m_url and
    /// thumb_url, and it parses attr the same way; id is left unset.
    /// </summary>
    public static authorCcase Rect(authorccaset _authorcase)
    {
        return new authorCcase()
        {
            kj_id = _authorcase.kj_id,
            img_url = _authorcase.img_url,
            attr = JsonConvert.DeserializeObject<List<string>>(_authorcase.attr),
            url = _authorcase.url,
            kj_name = _authorcase.kj_name,
            num = _authorcase.num,
            kj_title=_authorcase.kj_title,
            m_url =_authorcase.m_url,
            thumb_url= _authorcase.thumb_url
        };
    }
}
