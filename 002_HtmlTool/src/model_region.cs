/*
 * SQLite4Unity3d row class keyed on id, with every other property stored as its own column.
 */
using SQLite4Unity3d;
using System.Runtime.CompilerServices;
using UnityEngine;

public class model_region
{
	[NotNull]
	[PrimaryKey]
	public int id { get; set; }
	public int pid { get; set; }
	public string name { get; set; }
	public int type { get; set; }
}
