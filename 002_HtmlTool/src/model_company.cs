/*
 * Row model for a company table mapped through SQLite4Unity3d, with one private field behind each
 * property. company_id is the non-null primary key. The remaining properties carry no attributes
 * and map to ordinary columns named after the properties.
 */
using SQLite4Unity3d;

public class model_company
{
    //公司ID
    private int _company_id;
    //公司名称
    private string _company_name;
    //公司LOGO
    private string _company_logo;
    //公司排序
    private int _company_order;
    //版本号
    private int _version;


    /// <summary>
    /// status, uuid, company_logo_conf and soft_name map to columns like the fields above, and the
    /// strings stay null until set.
    /// </summary>
    private int _status;

    private string _uuid;

    private string _company_logo_conf;

    private string _soft_name;

    /// <summary>
    /// No AutoIncrement is declared, so company_id must be assigned before insert. A repeated value
    /// collides with the existing row's key.
    /// </summary>
    [NotNull, PrimaryKey]
    public int company_id
    {
        get { return _company_id; }
        set { _company_id = value; }

    }
    public string company_name
    {
        get { return _company_name; }
        set { _company_name = value; }

    }
    public string company_logo
    {
        get { return _company_logo; }
        set { _company_logo = value; }

    }
    public int company_order
    {
        get { return _company_order; }
        set { _company_order = value; }

    }
    public int version
    {
        get { return _version; }
        set { _version = value; }

    }
    public int status
    {
        get { return _status; }
        set { _status = value; }

    }
    public string uuid
    {
        get { return _uuid; }
        set { _uuid = value; }

    }
    public string company_logo_conf
    {
        get { return _company_logo_conf; }
        set { _company_logo_conf = value; }
    }
    public string soft_name
    {
        get { return _soft_name; }
        set { _soft_name = value; }
    }
}
