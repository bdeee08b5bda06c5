/*
 * Table row describing one room of a sample, linked by sample_id; size, wall and wall_size are
 * kept as plain strings.
 */
using SQLite4Unity3d;

public class model_sample_room_config
{
	/// <summary>
	/// Unique, non-null primary key.
	/// </summary>
	[NotNull]
	[PrimaryKey]
	public int sample_room_config_id { get; set; }

	public string room_name { get; set; }

	public int sample_id { get; set; }

	public string room_key { get; set; }

	public string size { get; set; }

	public string wall { get; set; }

	public string wall_size { get; set; }

	public string panorama_position { get; set; }

	public model_sample_room_config()
	{
	}
}
