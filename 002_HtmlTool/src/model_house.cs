/*
 * Row type that SQLite4Unity3d maps to a table, with one public property per column.
 */
using SQLite4Unity3d;

public class model_house
{
	/// <summary>
	/// Primary key column, so each house row needs a distinct id.
	/// </summary>
	[NotNull]
	[PrimaryKey]
	public int house_id { get; set; }

	public string house_name { get; set; }

	public int floor_plan { get; set; }

	public string floor_area { get; set; }

	public string interior_area { get; set; }

	public int member_id { get; set; }

	public string label { get; set; }

	public string intro { get; set; }

	public string image { get; set; }

	public string model_3d { get; set; }

	public bool is_split { get; set; }

	public bool is_preset { get; set; }

	public int status { get; set; }

	/// <summary>
	/// The ORM creates rows through this empty constructor.
	/// </summary>
	public model_house()
	{
	}
}
