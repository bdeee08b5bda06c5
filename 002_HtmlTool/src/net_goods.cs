/*
 * Holds one goods record as a flat set of mutable string properties, with no methods, validation
 * or conversion of its own. Every property is an auto-implemented get/set pair that stays null
 * until assigned, so readers must allow for null as well as empty text. Values whose names suggest
 * numbers, dates or flags are all stored as strings, so any parsing is left to the code that reads
 * them.
 */
using System;

/// <summary>
/// The implicit parameterless constructor lets the object be created and then filled one property
/// at a time; no property is required, and none is checked against another.
/// </summary>
public class net_goods
{
    public string goods_id { get; set; }
    public string cat_id { get; set; }
    /// <summary>
    /// String and string name the same System.String type, so the mixed spellings change nothing;
    /// the String spelling is what relies on the using directive above.
    /// </summary>
    public String user_cat { get; set; }
    public String user_id { get; set; }
    public String goods_sn { get; set; }
    public string bar_code { get; set; }
    public string goods_name { get; set; }
    public string goods_name_style { get; set; }
    public string click_count { get; set; }
    public string brand_id { get; set; }
    public string provider_name { get; set; }
    public String goods_number { get; set; }
    public string goods_weight { get; set; }
    public string default_shipping { get; set; }
    /// <summary>
    /// Price-named values stay text, so "12.50" is kept exactly as given, and ordering such values
    /// directly goes by characters: "9" sorts after "12".
    /// </summary>
    public string market_price { get; set; }
    public string cost_price { get; set; }
    public string shop_price { get; set; }
    public string promote_price { get; set; }
    /// <summary>
    /// Date-named values are plain strings too; nothing here fixes a format or checks that a start
    /// comes before an end.
    /// </summary>
    public string promote_start_date { get; set; }
    public string promote_end_date { get; set; }
    public string warn_number { get; set; }
    public string keywords { get; set; }
    public string goods_brief { get; set; }
    public string goods_desc { get; set; }
    public string desc_mobile { get; set; }
    public string goods_thumb { get; set; }
    public string goods_img { get; set; }
    public string original_img { get; set; }
    /// <summary>
    /// Flag-named properties like this accept any text, not just two values, because their type is
    /// string.
    /// </summary>
    public string is_real { get; set; }
    public string extension_code { get; set; }
    public string is_on_sale { get; set; }
    public string is_alone_sale { get; set; }
    public string is_shipping { get; set; }
    public string integral { get; set; }
    public string add_time { get; set; }
    public string sort_order { get; set; }
    public string is_delete { get; set; }
    public string is_best { get; set; }
    public string is_new { get; set; }
    public string is_hot { get; set; }
    public string is_promote { get; set; }
    public string is_volume { get; set; }
    public string is_fullcut { get; set; }
    public string bonus_type_id { get; set; }
    public string last_update { get; set; }
    public string goods_type { get; set; }
    public string seller_note { get; set; }
    public string give_integral { get; set; }
    public string rank_integral { get; set; }
    public string suppliers_id { get; set; }
    public string is_check { get; set; }
    public String store_hot { get; set; }
    public String store_new { get; set; }
    public String store_best { get; set; }
    public String group_number { get; set; }
    public String is_xiangou { get; set; }
    public String xiangou_start_date { get; set; }
    public String xiangou_end_date { get; set; }
    public String xiangou_num { get; set; }
    public String review_status { get; set; }
    public String review_content { get; set; }
    public String goods_shipai { get; set; }
    public String comments_number { get; set; }
    public String sales_volume { get; set; }
    public String comment_num { get; set; }
    public String model_price { get; set; }
    public String model_inventory { get; set; }
    public String model_attr { get; set; }
    public String largest_amount { get; set; }
    public String pinyin_keyword { get; set; }
    public String goods_product_tag { get; set; }
    public String goods_tag { get; set; }
    public String stages { get; set; }
    public String stages_rate { get; set; }
    public String freight { get; set; }
    public String shipping_fee { get; set; }
    public String tid { get; set; }
    public String goods_unit { get; set; }
    public String goods_cause { get; set; }
    public String dis_commission { get; set; }
    public String is_distribution { get; set; }
    public String commission_rate { get; set; }
    public String from_seller { get; set; }
    public String sales_volume_base { get; set; }
    public String user_brand { get; set; }
    public String product_table { get; set; }
    public string product_id { get; set; }
    public string product_price { get; set; }
    public string is_show { get; set; }
    public string product_promote_price { get; set; }
    public string cloud_id { get; set; }
    public string cloud_goodsname { get; set; }
    /// <summary>
    /// Adding a property only adds storage, since nothing in this class enumerates or maps its own
    /// properties.
    /// </summary>
    public string goods_video { get; set; }
}
