/// <summary>
/// Goods entry deserialized from goods_list JSON; prices and sales stay plain strings.
/// </summary>
public class shjartg
{
    public string id { get; set; }
    public string goods_img { get; set; }
    public string goods_name { get; set; }
    public string show_price { get; set; }
    public string goods_url { get; set; }
    public string order_sales { get; set; }
}
