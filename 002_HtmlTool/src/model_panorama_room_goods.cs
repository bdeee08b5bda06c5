/*
 * Represents one row that ties a goods entry to a room within a panorama, stored through the
 * SQLite4Unity3d mapper with one column per public property. Room and goods names sit beside their
 * ids as plain columns. The integer panorama_room_goods_id is the only key; panorama_id,
 * panorama_room_id and the other ids are ordinary values with no relation enforced.
 */
using SQLite4Unity3d;

/// <summary>
/// 全景场景商品提交实体
/// </summary>
public class model_panorama_room_goods
{
    #region Model
    /// <summary>
    /// No field has an initialiser and the key has no AutoIncrement attribute. Every id therefore
    /// defaults to zero, and the caller must set a unique panorama_room_goods_id before inserting.
    /// </summary>
    private int _panorama_room_goods_id;
    private int _panorama_room_id;
    /// <summary>
    /// Unlike the other ids, the goods id is a string, so comparisons against it are textual, not
    /// numeric.
    /// </summary>
    private string _goods_id;
    /// <summary>
    /// The order value is stored as given; the class does not check it for uniqueness or range.
    /// </summary>
    private int _panorama_room_goods_order;
    private int _panorama_id;
    private string _room_Key;
    private string _room_name;
    private string _goods_name;
    private int _member_id;
    /// <summary>
    /// 快照ID
    /// </summary>
    [PrimaryKey]
    [NotNull]
    public int panorama_room_goods_id
    {
        set { _panorama_room_goods_id = value; }
        get { return _panorama_room_goods_id; }
    }
    /// <summary>
    /// 获取全景房间时间Id
    /// </summary>
    public int panorama_room_id
    {
        set { _panorama_room_id = value; }
        get { return _panorama_room_id; }
    }
    /// <summary>
    /// 商品ID
    /// </summary>
    public string goods_id
    {
        set { _goods_id = value; }
        get { return _goods_id; }
    }
    /// <summary>
    /// 排序
    /// </summary>
    public int panorama_room_goods_order
    {
        set { _panorama_room_goods_order = value; }
        get { return _panorama_room_goods_order; }
    }
    /// <summary>
    /// 全景图Id
    /// </summary>
    public int panorama_id
    {
        set { _panorama_id = value; }
        get { return _panorama_id; }
    }
    /// <summary>
    /// 室内场景编号
    /// </summary>
    public string room_Key
    {
        set { _room_Key = value; }
        get { return _room_Key; }
    }
    /// <summary>
    /// 室内场景名称
    /// </summary>
    public string room_name
    {
        set { _room_name = value; }
        get { return _room_name; }
    }
    /// <summary>
    /// 商品名称
    /// </summary>
    public string goods_name
    {
        set { _goods_name = value; }
        get { return _goods_name; }
    }
    public int member_id
    {
        set { _member_id = value; }
        get { return _member_id; }
    }
    #endregion Model
}
