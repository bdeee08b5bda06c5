/// <summary>
/// Entry deserialized from relate_list JSON; sum_see and add_time are kept as raw strings, not
/// numbers or dates.
/// </summary>
public class shjartr
{
    public string id { get; set; }
    public string article_id { get; set; }
    public string cat_name { get; set; }
    public string img { get; set; }
    public string title { get; set; }
    public string sum_see { get; set; }
    public string url { get; set; }
    public string add_time { get; set; }
}
