/*
 * Defines the data shapes for a feed of banners, categories and recommended items, plus
 * SQLite-mapped row types. Each recommended item exists in two forms: ralviliomes holds its labels
 * as a typed list, and ralviliomest holds them as JSON text so every column is a plain string. The
 * Rect methods convert between the two forms, one item or a whole list at a time, and a conversion
 * there and back should give the same labels.
 */
using System.Collections.Generic;
using SQLite4Unity3d;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

/// <summary>
/// Groups three lists: banners, categories and recommended items, the last in the list-of-labels
/// form.
/// </summary>
public class ralvilio
{
    public List<ralviliobanner> banner_list { get; set; }
    public List<ralviliocat> cat_list { get; set; }
    public List<ralviliomes> recommend_list { get; set; }
}
/// <summary>
/// Row with an int primary key and a single string column.
/// </summary>
public class ralviliot
{
    [PrimaryKey, NotNull]
    public int id { get; set; }
    public string ralvilio { get; set; }
}
public class ralviliobanner
{
    public string img { get; set; }
    public string url { get; set; }
}
public class ralviliocat
{
    public string cat_id { get; set; }
    public string cat_name { get; set; }
    public string icon { get; set; }
    public string url { get; set; }
}

/// <summary>
/// Storable form of a recommended item; [PrimaryKey] on id means stored rows must have distinct
/// ids.
/// </summary>
public class ralviliomest
{
       
    [PrimaryKey, NotNull]
    public string id { get; set; }
   
    public string article_id { get; set; }
   
    public string cat_name { get; set; }

    public string description { get; set; }
    public string title { get; set; }
    public string img { get; set; }
    public string sum_see { get; set; }
    public string url { get; set; }
    public string add_time { get; set; }
    public string lable_list { get; set; }
    public string file_url { get; set; }

    /// <summary>
    /// Copies each field one to one; only lable_list changes form, being serialized, so a null list
    /// is stored as the text "null".
    /// </summary>
    public static ralviliomest Rect(ralviliomes _ralviliomes)
    {
        return new ralviliomest
        {
            id = _ralviliomes.id,
            url = _ralviliomes.url,
            article_id = _ralviliomes.article_id,
            cat_name = _ralviliomes.cat_name,
            description = _ralviliomes.description,
            title = _ralviliomes.title,
            sum_see = _ralviliomes.sum_see,
            add_time = _ralviliomes.add_time,
            lable_list = JsonConvert.SerializeObject(_ralviliomes.lable_list),
            img = _ralviliomes.img,
            file_url = _ralviliomes.file_url

        };
    }

}

public class ralviliomes
{
    public string id { get; set; }
    public string article_id { get; set; }
    public string cat_name { get; set; }
    public string description { get; set; }
    public string title { get; set; }
    public string img { get; set; }
    public string sum_see { get; set; }
    public string url { get; set; }
    public string add_time { get; set; }
    public string file_url { get; set; }
    public List<ralviliolable> lable_list { get; set; }


    /// <summary>
    /// Reverses ralviliomest.Rect: lable_list text is parsed back into a list; the text "null"
    /// gives null, and text that is not a JSON array of labels makes DeserializeObject throw.
    /// </summary>
    public static ralviliomes Rect(ralviliomest _ralviliomes)
    {
        return new ralviliomes
        {
            id = _ralviliomes.id,
            url = _ralviliomes.url,
            article_id = _ralviliomes.article_id,
            cat_name = _ralviliomes.cat_name,
            description = _ralviliomes.description,
            title = _ralviliomes.title,
            sum_see = _ralviliomes.sum_see,
            add_time = _ralviliomes.add_time,
            lable_list = JsonConvert.DeserializeObject<List<ralviliolable>>(_ralviliomes.lable_list),
            img = _ralviliomes.img,
            file_url = _ralviliomes.file_url

        };
    }
}
public class ralviliomesL
{
    public List<ralviliomes> list { get; set; }
    /// <summary>
    /// Converts element by element, keeping order; an empty input gives an empty list, and a null
    /// input throws on Count.
    /// </summary>
    public static List<ralviliomes> Rect(List<ralviliomest> _ralviliomes)
    {
        List<ralviliomes> list = new List<ralviliomes>();
        for (int i = 0; i < _ralviliomes.Count; i++)
        {
            list.Add(ralviliomes.Rect(_ralviliomes[i]));
        }
        return list;
    }

    /// <summary>
    /// Same loop in the other direction; the overload is chosen by the list's element type.
    /// </summary>
    public static List<ralviliomest> Rect(List<ralviliomes> _ralviliomes)
    {
        List<ralviliomest> list = new List<ralviliomest>();
        for (int i = 0; i < _ralviliomes.Count; i++)
        {
            list.Add(ralviliomest.Rect(_ralviliomes[i]));
        }
        return list;
    }
}
