/*
 * Row model for a favorites table mapped through SQLite4Unity3d, pairing a member_id with an
 * object_id, a type and an order. Every property wraps a private field.
 */
using SQLite4Unity3d;

public class model_favorites
{
    //收藏ID
    private int _favorites_id;
    //会员ID
    private int _member_id;
    //对象ID
    private int _object_id;
    //收藏类型
    private int _favorites_type;
    //排序
    private int _favorites_order;
    //版本号
    private int _version;
    //设备序列号
    private string _uuid;

    /// <summary>
    /// favorites_id is the non-null primary key without AutoIncrement, so each favorite needs a
    /// caller-chosen id distinct from existing rows.
    /// </summary>
    [NotNull, PrimaryKey]
    public int favorites_id
    {
        get { return _favorites_id; }
        set { _favorites_id = value; }

    }
    public int member_id
    {
        get { return _member_id; }
        set { _member_id = value; }

    }
    public int object_id
    {
        get { return _object_id; }
        set { _object_id = value; }

    }
    /// <summary>
    /// favorites_type is a bare int whose allowed values are not checked here.
    /// </summary>
    public int favorites_type
    {
        get { return _favorites_type; }
        set { _favorites_type = value; }

    }
    public int favorites_order
    {
        get { return _favorites_order; }
        set { _favorites_order = value; }

    }
    public int version
    {
        get { return _version; }
        set { _version = value; }

    }
    public string uuid
    {
        get { return _uuid; }
        set { _uuid = value; }

    }
}
