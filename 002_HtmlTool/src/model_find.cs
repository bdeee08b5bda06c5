/*
 * Holds one news record as a row that SQLite4Unity3d maps to a table, one column per property,
 * keyed by n_id.
 */
using SQLite4Unity3d;
using Newtonsoft.Json.Linq;
// ReSharper disable InconsistentNaming

public class model_find
{
    [PrimaryKey, NotNull]
    public int n_id { get; set; }

    public string news_title { get; set; }

    public string news_titleshort { get; set; }

    public int news_columnid { get; set; }

    public string news_auto { get; set; }

    public string news_img { get; set; }

    public string news_scontent { get; set; }

    public string news_content { get; set; }

    public int news_time { get; set; }

    public string news_source { get; set; }

    /// <summary>
    /// The ORM creates instances through this parameterless constructor when reading query results.
    /// </summary>
    public model_find()
    {
    }
}
