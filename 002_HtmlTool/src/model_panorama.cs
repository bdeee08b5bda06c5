/*
 * Describes one panorama row for the SQLite4Unity3d mapper, which maps each public property to a
 * column of the same name. Properties are plain pass-throughs to private fields. Several numeric
 * fields start at zero while strings start as null, so a new object can be inserted with only its
 * key and the wanted values filled in. The integer panorama_id is the primary key, while uuid and
 * group_uuid are ordinary text columns.
 */
using SQLite4Unity3d;

/// <summary>
/// 全景表实体类
/// </summary>
public class model_panorama
{
    #region Model
    /// <summary>
    /// The key has no AutoIncrement attribute, so the caller must assign a distinct id. Two inserts
    /// that both leave it at zero collide on the primary key.
    /// </summary>
    private int _panorama_id;
    private string _panorama_name;
    private int _member_id = 0;
    private string _pics;
    /// <summary>
    /// Creation time is kept as a plain integer, so the mapper stores the number as is and does no
    /// date conversion.
    /// </summary>
    private int _create_at = 0;
    /// <summary>
    /// The class never changes this count itself; it starts at zero and holds whatever value is
    /// assigned.
    /// </summary>
    private int _see_count = 0;
    private int _type = 0;
    private int _panorama_order = 0;
    private int _status = 0;
    private string _uuid;
    private int _object_id = 0;
    /// <summary>
    /// group_uuid has no key or index attribute, so it links rows only by matching text. The mapper
    /// does not check that a row with that value exists.
    /// </summary>
    private string _group_uuid;
    private string _upuser;
    private string _intro;
    /// <summary>
    /// 全景ID
    /// </summary>
    [NotNull]
    [PrimaryKey]
    public int panorama_id
    {
        set { _panorama_id = value; }
        get { return _panorama_id; }
    }
    /// <summary>
    /// 全景名称
    /// </summary>
    public string panorama_name
    {
        set { _panorama_name = value; }
        get { return _panorama_name; }
    }
    /// <summary>
    /// 用户ID
    /// </summary>
    public int member_id
    {
        set { _member_id = value; }
        get { return _member_id; }
    }
    /// <summary>
    /// 轮播图
    /// </summary>
    public string pics
    {
        set { _pics = value; }
        get { return _pics; }
    }
    /// <summary>
    /// 创建时间
    /// </summary>
    public int create_at
    {
        set { _create_at = value; }
        get { return _create_at; }
    }
    /// <summary>
    /// 观看次数
    /// </summary>
    public int see_count
    {
        set { _see_count = value; }
        get { return _see_count; }
    }
    /// <summary>
    /// 全景图类型
    /// </summary>
    public int type
    {
        set { _type = value; }
        get { return _type; }
    }
    /// <summary>
    /// 排序
    /// </summary>
    public int panorama_order
    {
        set { _panorama_order = value; }
        get { return _panorama_order; }
    }
    /// <summary>
    /// 状态
    /// </summary>
    public int status
    {
        set { _status = value; }
        get { return _status; }
    }
    /// <summary>
    /// 系统uuid
    /// </summary>
    public string uuid
    {
        set { _uuid = value; }
        get { return _uuid; }
    }
    /// <summary>
    /// 后台表id
    /// </summary>
    public int object_id
    {
        set { _object_id = value; }
        get { return _object_id; }
    }
    /// <summary>
    /// 组别
    /// </summary>
    public string group_uuid
    {
        set { _group_uuid = value; }
        get { return _group_uuid; }
    }
    /// <summary>
    /// 上传人
    /// </summary>
    public string upuser
    {
        set { _upuser = value; }
        get { return _upuser; }
    }
    /// <summary>
    /// 简介
    /// </summary>
    public string intro
    {
        set { _intro = value; }
        get { return _intro; }
    }
    #endregion Model
}
