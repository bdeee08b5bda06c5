/*
 * Lazily created singleton that translates display strings keyed by their default text.
 * Construction reads the "Luanguage" TextAsset from Resources as JSON into a default-to-English
 * dictionary and opens a SqlLanguage on "Language.db". GetNameByChineseJson looks in the
 * dictionary, while GetNameBySql passes English lookups to the database. Both return the input
 * unchanged for Chinese or any other language; the JSON lookup also does so when there is no
 * entry.
 */
using System.Collections.Generic;
using UnityEngine;
public class LuanguageManger
{
    static LuanguageManger _Instance;
    public static LuanguageManger Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new LuanguageManger();
            }
            return _Instance;
        }
    }
    private languagenNative nativelanguagen;

    private Dictionary<string, string> Englisth;


    private SqlLanguage sqlbase;

    private LuanguageManger()
    {
        Englisth = new Dictionary<string, string>();
        nativelanguagen = new languagenNative();
        Init();
        sqlbase = new SqlLanguage("Language.db");
    }

    private void Init()
    {
        TextAsset textcfg = Resources.Load<TextAsset>("Luanguage");
        nativelanguagen = Newtonsoft.Json.JsonConvert.DeserializeObject<languagenNative>(textcfg.ToString());
        foreach (languagenNative.Data item in nativelanguagen.ItemDates)
        {
            // When a default value appears twice, the first entry wins.
            if (!Englisth.ContainsKey(item.defaultvale))
            {
                Englisth.Add(item.defaultvale, item.englishvale);
            }
        }

    }

    public string GetNameByChineseJson(string needvale, LangEnum type = LangEnum.Chinese)
    {
        if (type == LangEnum.Chinese)
        {
            return needvale;
        }
        if (type == LangEnum.English)
        {
            if (Englisth.ContainsKey(needvale))
            {
                return Englisth[needvale];
            }
        }
        return needvale;
    }

    public string GetNameBySql(string need, LangEnum type = LangEnum.Chinese)
    {
        if (type == LangEnum.Chinese)
        {
            return need;
        }
        if (type == LangEnum.English)
        {
            return sqlbase.GetNameByChineseSQL(need, type);
        }
        return need;
    }


}
