/*
 * Describes one sample room as a SQLite4Unity3d table class, and each public property maps to a
 * column of the same name. sample_room_id is the primary key and must be non-null, so each row
 * needs a distinct id.
 */
using Newtonsoft.Json;
using SQLite4Unity3d;

public class model_sample_room
{
    [PrimaryKey][NotNull]
    public int sample_room_id { get; set; }
    public string name { get; set; }
    public string images { get; set; }
    public string uuid { get; set; }
    public string company_id { get; set; }
    public int sample_room_cid { get; set; }
    public string sample_room_order { get; set; }
    public int sample_order { get; set; }
    public int version { get; set; }
    public int status { get; set; }
    public int sample_id { get; set; }
    public string source_url_ios { get; set; }
    public string source_url_android { get; set; }
    public string source_url_web { get; set; }
    public string goods_config { get; set; }
    public string scene_name { get; set; }
    public string intro { get; set; }
    public string scene_config { get; set; }
    public int hasDownload { get; set; }
    public string camera_images { get; set; }
    public string roaming_position { get; set; }
    public int is_mine { get; set; }
    public int source_parent_id { get; set; }
    /// <summary>
    /// The ORM uses this parameterless constructor to create an instance for each row it reads,
    /// then fills in the properties.
    /// </summary>
    public model_sample_room()
    {
    }
}
