/*
 * SQLite4Unity3d row class keyed on plug_adtype_id, with every other public property stored as its
 * own column.
 */
using SQLite4Unity3d;
using System.Runtime.CompilerServices;
using UnityEngine;

public class model_plug_adtype
{
	[PrimaryKey]	//主键
	[NotNull]
	public int plug_adtype_id { get; set; }
	public string plug_adtype_name { get; set; }
	public int plug_adtype_order { get; set; }
	public string plug_adtype_code { get; set; }
	public int version { get; set; }
}
