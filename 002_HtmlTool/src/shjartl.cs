/// <summary>
/// Entry deserialized from lable_list JSON; every field is a string.
/// </summary>
public class shjartl
{
    public string id { get; set; }
    public string name { get; set; }
    public string url { get; set; }
    public string content { get; set; }
}
