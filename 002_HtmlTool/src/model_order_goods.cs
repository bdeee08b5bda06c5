/*
 * Table row for one goods line of an order, linked through order_id and goods_id.
 */
using SQLite4Unity3d;

public class model_order_goods
{
	/// <summary>
	/// Non-null primary key, so each line needs a distinct id.
	/// </summary>
	[PrimaryKey]
	[NotNull]
	public int order_goods_id { get; set; }

	public int goods_id { get; set; }

	public int order_id { get; set; }

	public int version { get; set; }

	public int create_time { get; set; }

	public int price { get; set; }

	public int count { get; set; }

	public string intro { get; set; }

	public int status { get; set; }

	public string uuid { get; set; }

	public bool selected { get; set; }

	/// <summary>
	/// Empty constructor the ORM calls when it builds rows.
	/// </summary>
	public model_order_goods()
	{
	}
}
