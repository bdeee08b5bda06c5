/*
 * Row model for a community table mapped through SQLite4Unity3d, where each column property reads
 * and writes its own private field. community_id is the non-null primary key, so the table keys
 * rows by it. isdefault and role_type are plain auto-properties marked Ignore, so they live only
 * in memory.
 */
using SQLite4Unity3d;

public class model_community
{
    // 编号
    private int _community_id;
    // 名称
    private string _community_name;
    // 父级编号
    private int _parent_id;
    // 图片地址
    private string _images;
    // 地址
    private string _community;
    // 开发商
    private string _developer;
    // 简介
    private string _intro;
    // 相关公司
    private string _company_id;

    /// <summary>
    /// No AutoIncrement is declared, so the caller must supply community_id. Two objects with the
    /// same id refer to the same row.
    /// </summary>
    [NotNull, PrimaryKey]
    public int community_id
    {
        get { return _community_id; }
        set { _community_id = value; }

    }
    public string community_name
    {
        get { return _community_name; }
        set { _community_name = value; }

    }
    public int parent_id
    {
        get { return _parent_id; }
        set { _parent_id = value; }

    }
    public string images
    {
        get { return _images; }
        set { _images = value; }

    }
    public string community
    {
        get { return _community; }
        set { _community = value; }

    }
    public string developer
    {
        get { return _developer; }
        set { _developer = value; }

    }
    public string intro
    {
        get { return _intro; }
        set { _intro = value; }

    }
    public string company_id
    {
        get { return _company_id; }
        set { _company_id = value; }

    }

    /// <summary>
    /// Ignore keeps this property and role_type out of the table, so after a save and reload they
    /// read back as false and 0.
    /// </summary>
    [Ignore]
    public bool isdefault { get; set; }
    // 物业角色
    [Ignore]
    public int role_type { get; set; }
}
