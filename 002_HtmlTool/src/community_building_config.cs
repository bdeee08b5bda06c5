/*
 * Maps rows of a SQLite table for community building configuration via SQLite4Unity3d;
 * community_building_config_id is the non-null primary key.
 */
using SQLite4Unity3d;
public class community_building_config
{
    [PrimaryKey]
    [NotNull]
    public int community_building_config_id { get; set; }
    public int community_id { get; set; }
    public string building_name { get; set; }
    public int parent_id { get; set; }
    public int building_config_order { get; set; }
    public string uuid { get; set; }
    public int status { get; set; }
    public int version { get; set; }

    public string building_key { get; set; }
    public string building_key_path { get; set; }
    public string building_config_path { get; set; }
    public int house_id { get; set; }
}
