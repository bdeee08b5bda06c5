/*
 * Table row for one room, linked to its house by house_id.
 */
using SQLite4Unity3d;

public class model_house_room
{
	/// <summary>
	/// Unique, non-null primary key.
	/// </summary>
	[NotNull]
	[PrimaryKey]
	public int house_room_id { get; set; }

	public string room_name { get; set; }

	public int house_id { get; set; }

	public string room_key { get; set; }

	public float size { get; set; }

	public int community_id { get; set; }

	public string panorama_position { get; set; }

	/// <summary>
	/// Empty constructor the ORM uses to create rows.
	/// </summary>
	public model_house_room()
	{
	}
}
