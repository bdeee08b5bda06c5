/*
 * Holds a case in two shapes: kanjiacase, whose attribute and image lists are real lists as read
 * from JSON, and kanjiacaset, a SQLite table row keyed by d_id in which those lists are kept as
 * JSON text. The two Rect methods copy every field across in opposite directions, serializing the
 * lists on the way into a row and parsing them on the way out, so a case can be stored locally and
 * rebuilt for display.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SQLite4Unity3d;

#region jsondata


public class kanjiacase
{
    public string id { get; set; }

    public string d_id { get; set; }

    public string d_name { get; set; }

    public string d_desc { get; set; }

    public string d_title { get; set; }

    public string city { get; set; }
    /// <summary>
    /// PT_KanJiaAuthor treats "1" as a personal author and any other value as a company.
    /// </summary>
    public string head_type { get; set; }
    /// <summary>
    /// Author id that PT_KanJiaAuthor passes to the profile loaders.
    /// </summary>
    public string head_id { get; set; }
    public string head_img { get; set; }
    public string head_name { get; set; }
    public string head_url { get; set; }
    public string head_lable { get; set; }

    public List<string> attr { get; set; }
    public List<string> img_list { get; set; }

    /// <summary>
    /// Builds a display case from a stored row. The id parameter is not read; every value comes
    /// from the row.
    /// </summary>
    public static kanjiacase Rect(kanjiacaset _kanjiames, string id)
    {
        kanjiacase _issue = new kanjiacase();
        _issue.id = _kanjiames.id;
        _issue.d_id = _kanjiames.d_id;
        _issue.d_name = _kanjiames.d_name;
        _issue.d_desc = _kanjiames.d_desc;

        _issue.d_title = _kanjiames.d_title;
        _issue.city = _kanjiames.city;

        _issue.head_type = _kanjiames.head_type;
        _issue.head_id = _kanjiames.head_id;
        _issue.head_img = _kanjiames.head_img;
        _issue.head_lable = _kanjiames.head_lable;
        _issue.head_name = _kanjiames.head_name;
        _issue.head_url = _kanjiames.head_url;

        _issue.attr = JsonConvert.DeserializeObject<List<string>>(_kanjiames.attr);  //转换成list类型
        _issue.img_list = JsonConvert.DeserializeObject<List<string>>(_kanjiames.img_list);
        return _issue;
    }
}

public class kanjiacaset
{
    /// <summary>
    /// The table holds one row per d_id, and NotNull means a case without a d_id cannot be stored.
    /// </summary>
    [PrimaryKey][NotNull]
    public string d_id { get; set; }

    public string id { get; set; }

    public string d_name { get; set; }

    public string d_desc { get; set; }
    public string d_title { get; set; }
    public string city { get; set; }
    public string head_type { get; set; }
    public string head_id { get; set; }
    public string head_img { get; set; }
    public string head_name { get; set; }
    public string head_url { get; set; }
    public string head_lable { get; set; }
    /// <summary>
    /// Holds the list as JSON text, so a list of "a" and "b" is stored as ["a","b"] and parsed back
    /// into a list by kanjiacase.Rect.
    /// </summary>
    public string attr { get; set; }
    public string img_list { get; set; }

    /// <summary>
    /// Builds a row from a display case, keyed by its d_id (NetMgr sets it to the requested id).
    /// </summary>
    public static kanjiacaset Rect(kanjiacase _kanjiames, string id)
    {
        kanjiacaset _issue = new kanjiacaset();
        _issue.d_id = _kanjiames.d_id;
        _issue.id = _kanjiames.id;
        _issue.d_name = _kanjiames.d_name;
        _issue.d_desc = _kanjiames.d_desc;
        _issue.d_title = _kanjiames.d_title;
        _issue.head_type = _kanjiames.head_type;
        _issue.city = _kanjiames.city;
        _issue.head_id = _kanjiames.head_id;
        _issue.head_img = _kanjiames.head_img;
        _issue.head_lable = _kanjiames.head_lable;
        _issue.head_name = _kanjiames.head_name;
        _issue.head_url = _kanjiames.head_url;
        // A null list serializes to the text null, which kanjiacase.Rect parses back into a null
        // list, so a missing list survives the round trip.
        _issue.attr = JsonConvert.SerializeObject(_kanjiames.attr);
        _issue.img_list = JsonConvert.SerializeObject(_kanjiames.img_list);
        
        return _issue;
    }
}
#endregion
