/*
 * SQLite4Unity3d row class whose public properties each become a column, with plug_ad_id as the
 * required primary key.
 */
using SQLite4Unity3d;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Video;

public class model_plug_ad
{
	[PrimaryKey]	//主键
	[NotNull]
	public int plug_ad_id { get; set; }
	public string plug_ad_name { get; set; }
	public int plug_ad_adtypeid { get; set; }
	public string plug_ad_pic { get; set; }
	public string plug_ad_url { get; set; }
	public string plug_ad_pic_url { get; set; }
	public int version { get; set; }
	/// <summary>
	/// Text column, so ordering by it compares strings, not numbers.
	/// </summary>
	public string plug_ad_order { get; set; }
	public int company_id { get; set; }
}
