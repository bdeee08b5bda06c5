/*
 * Holds one article record with its text fields and three nested lists, and builds it from a flat
 * shjarticlet record whose list fields carry JSON text. Rect copies each scalar field across
 * unchanged and parses the three JSON strings with Json.NET into lists of shjartl, shjartr and
 * shjartg entries, so callers get typed lists instead of raw JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

public class shjarticle
{
    public string id { get; set; }
    public string article_id { get; set; }
    public string cat_id { get; set; }
    public string author { get; set; }
    public string author_email { get; set; }
    public string article_type { get; set; }
    public string file_url { get; set; }
    public string description { get; set; }
    public string title { get; set; }
    public string cat_name { get; set; }
    public string add_time { get; set; }
    public string content { get; set; }
    public List<shjartl> lable_list { get; set; }
    public List<shjartr> relate_list { get; set; }
    public List<shjartg> goods_list { get; set; }
    /// <summary>
    /// Scalar fields are assigned as-is; only lable_list, relate_list and goods_list are converted,
    /// each parsed from its own JSON string, so malformed JSON in any one makes Json.NET throw and
    /// no article is returned.
    /// </summary>
    public static shjarticle Rect(shjarticlet _item) {
        return new shjarticle()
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
            lable_list = JsonConvert.DeserializeObject<List<shjartl>>(_item.lable_list),
            relate_list = JsonConvert.DeserializeObject<List<shjartr>>(_item.relate_list),
            goods_list = JsonConvert.DeserializeObject<List<shjartg>>(_item.goods_list)
        };  
    }
}
