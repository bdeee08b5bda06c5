/*
 * Row model for a designer table mapped through SQLite4Unity3d, where each property wraps a
 * private field. The key is goods_id, not designer_id, so each row belongs to one goods record.
 * Designer and member ids are plain integer columns.
 */
using SQLite4Unity3d;

public class model_designer
{
    //商品编号
    private int _goods_id;
    // 设计师ID
    private int _designer_id;
    //会员ID
    private int _member_id;
    //评分
    private int _score;
    //等级
    private int _level;
    //工作年限
    private int _working_years;
    //设计理念
    private string _design_concept;
    //设计风格
    private string _goodat_style;
    //毕业院校
    private string _graduated_school;

    /// <summary>
    /// goods_id is both primary key and NotNull, so it alone identifies the row, and the caller
    /// must set it since nothing generates it.
    /// </summary>
    [PrimaryKey, NotNull]
    public int goods_id
    {
        get { return _goods_id; }
        set { _goods_id = value; }

    }

    /// <summary>
    /// No key or unique attribute is set here, so several rows can carry the same designer_id.
    /// </summary>
    public int designer_id
    {
        get { return _designer_id; }
        set { _designer_id = value; }

    }

    public int member_id
    {
        get { return _member_id; }
        set { _member_id = value; }

    }

    public int score
    {
        get { return _score; }
        set { _score = value; }

    }
    public int level
    {
        get { return _level; }
        set { _level = value; }

    }
    public int working_years
    {
        get { return _working_years; }
        set { _working_years = value; }

    }

    public string design_concept
    {
        get { return _design_concept; }
        set { _design_concept = value; }

    }

    public string goodat_style
    {
        get { return _goodat_style; }
        set { _goodat_style = value; }

    }

    public string graduated_school
    {
        get { return _graduated_school; }
        set { _graduated_school = value; }

    }

}
