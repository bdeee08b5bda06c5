/// <summary>
/// Plain data holder for one brand record. It has fourteen private string fields, and each is
/// exposed through a public get/set property with a snake_case name that differs from the camelCase
/// field name. Every value is kept as a string, even ones whose names suggest numbers, flags or
/// times, such as sort_order, is_show, is_delete and add_time, so any parsing is left to the code
/// that reads them. The properties do no checking: null or empty values are stored and returned
/// unchanged.
/// </summary>
public class net_brand
{
    string brandId;
    string brandName;
    string brandLetter;
    string brandFirstChar;
    string brandLogo;
    string indexImg;
    string brandBg;
    string brandDesc;
    string siteUrl;
    string sortOrder;
    string isShow;
    string isDelete;
    string auditStatus;
    string addTime;

    public string brand_id
    {
        get { return brandId; }
        set { brandId = value; }
    }

    public string brand_name
    {
        get { return brandName; }
        set { brandName = value; }
    }

    public string brand_letter
    {
        get { return brandLetter; }
        set { brandLetter = value; }
    }

    public string brand_first_char
    {
        get { return brandFirstChar; }
        set { brandFirstChar = value; }
    }

    public string brand_logo
    {
        get { return brandLogo; }
        set { brandLogo = value; }
    }

    public string index_img
    {
        get { return indexImg; }
        set { indexImg = value; }
    }

    public string brand_bg
    {
        get { return brandBg; }
        set { brandBg = value; }
    }

    public string brand_desc
    {
        get { return brandDesc; }
        set { brandDesc = value; }
    }

    public string site_url
    {
        get { return siteUrl; }
        set { siteUrl = value; }
    }

    public string sort_order
    {
        get { return sortOrder; }
        set { sortOrder = value; }
    }

    public string is_show
    {
        get { return isShow; }
        set { isShow = value; }
    }

    public string is_delete
    {
        get { return isDelete; }
        set { isDelete = value; }
    }

    public string audit_status
    {
        get { return auditStatus; }
        set { auditStatus = value; }
    }

    public string add_time
    {
        get { return addTime; }
        set { addTime = value; }
    }

}
