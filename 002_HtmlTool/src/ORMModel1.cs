/*
 * Defines three data classes whose properties map to table columns through SQLite4Unity3d
 * attributes: a cart line, a goods category and a client configuration entry. Each class marks one
 * integer key with PrimaryKey and NotNull. The other members are plain auto-properties with no
 * logic, so all checks and conversions happen in calling code.
 */
using SQLite4Unity3d;
using System;

public class model_cart // 购物车
{
    /// <summary>
    /// No AutoIncrement attribute appears here, so the stored key is whatever value the caller
    /// assigns before saving.
    /// </summary>
    [PrimaryKey, NotNull]
    public Int32 cart_id // 购物车编号 primary key 不能为空
    {
        get;
        set;
    }
    public string session_id // 客户端编号
    {
        get;
        set;
    }

    public Int32 member_id // 购物车 所属作者编号
    {
        get;
        set;
    }
    public string cart_orderno
    {
        get;
        set;
    }

    public Int32 version
    {
        get;
        set;
    }

    public string uuid
    {
        get;
        set;
    }

    public Int32 create_time
    {
        get;
        set;
    }

    /// <summary>
    /// The amounts here and in price and money are strings, so a total such as count times price
    /// has to be parsed to numbers first.
    /// </summary>
    public string order_money // 购物车合计金额
    {
        get;
        set;
    }

    public Int32 status {
        get;
        set;
    }

    public Int32 company_id
    {
        get;
        set;
    }
    public Int32 goods_id // 货物ID
    {
        get;
        set;
    }
    public string price // 价格
    {
        get;
        set;
    }

    public Int32 count // 购买数量
    {
        get;
        set;
    }

    public string money // 该条商品的合计金额
    {
        get;
        set;
    }

    public string intro // 简介
    {
        get;
        set;
    }

    /// <summary>
    /// Holds a model_goods object; nothing in this class fills it from goods_id.
    /// </summary>
    public model_goods goodsInfo { get; set; }
}

public class model_category
{
    /// <summary>
    /// Same key pattern as cart_id: the caller sets category_id.
    /// </summary>
    [PrimaryKey]
    [NotNull]
    public int category_id { get; set; }
    public string category_name { get; set; }
    public int parentid { get; set; }
    public int category_type { get; set; }
    public int category_order { get; set; }
    public int version { get; set; }
    public string code { get; set; }
    public int company_id { get; set; }
    public string ico { get; set; }
    public string img { get; set; }
    public string img_round { get; set; }
    public int show_platform { get; set; }
    public int status { get; set; }
    public string uuid { get; set; }
    public string category_path { get; set; }
}
public class model_client_conf
{
    /// <summary>
    /// Again a caller-assigned key, with no AutoIncrement attribute.
    /// </summary>
    [PrimaryKey, NotNull]
    public Int32 conf_id // 编号，或者索引，专用于分页
    {
        get;
        set;
    }
    public string conf_name // 配置节点名称
    {
        get;
        set;
    }
    public string conf_value // 配置节点的值
    {
        get;
        set;
    }

    public int company_id // 所属作者
    {
        get;
        set;
    }

    public Int32 status // 状态
    {
        get;
        set;
    }

    public string uuid // 唯一编号
    {
        get;
        set;
    }

    public Int32 version // 版本
    {
        get;
        set;
    }
}
