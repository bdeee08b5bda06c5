/*
 * Defines row types for local SQLite tables that hold designer profiles, company profiles and two
 * kinds of case entries. Every column is a string, and one property per class is marked as the
 * primary key. Each of the two case row types has a static Rect that copies a case object into a
 * new row and turns its attr value into JSON text so it fits a single string column. authorPcaseL
 * holds a list of such case objects and offers a list-wide Rect that maps each one in order. None
 * of these conversions touch the database; they only build objects ready to be stored.
 */
using SQLite4Unity3d;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Newtonsoft.Json;
/// <summary>
/// A designer's profile row keyed by id. Counts such as des_number are stored as strings, so any
/// arithmetic needs parsing first.
/// </summary>
public class authorpersonal
{
    private string _id;
    private string _banner_img;
    private string _des_name;
    private string _thumb_url;
    private string _img_url;
    private string _csc_city;
    private string _des_title;
    private string _des_number;
    private string _des_working_time;
    private string _des_style;
    private string _company_name;

    /// <summary>
    /// 设计师或作者ID
    /// </summary>
    [PrimaryKey, NotNull]
    public string id { get => _id; set => _id = value; }
    /// <summary>
    /// 个人中心顶部banner广告
    /// </summary>
    public string banner_img { get => _banner_img; set => _banner_img = value; }
    /// <summary>
    /// 设计师/装饰作者名称
    /// </summary>
    public string des_name { get => _des_name; set => _des_name = value; }
    /// <summary>
    /// 缩略图片
    /// </summary>
    public string thumb_url { get => _thumb_url; set => _thumb_url = value; }
    /// <summary>
    /// 头像
    /// </summary>
    public string img_url { get => _img_url; set => _img_url = value; }
    /// <summary>
    /// 所属城市
    /// </summary>
    public string csc_city { get => _csc_city; set => _csc_city = value; }
    /// <summary>
    /// 个性签名
    /// </summary>
    public string des_title { get => _des_title; set => _des_title = value; }
    /// <summary>
    /// 作品数
    /// </summary>
    public string des_number { get => _des_number; set => _des_number = value; }
    /// <summary>
    /// 工作时间
    /// </summary>
    public string des_working_time { get => _des_working_time; set => _des_working_time = value; }
    /// <summary>
    /// 风格
    /// </summary>
    public string des_style { get => _des_style; set => _des_style = value; }
    /// <summary>
    /// 公司
    /// </summary>
    public string company_name { get => _company_name; set => _company_name = value; }
}
/// <summary>
/// A company profile row keyed by id. design_num is text, like every other column here.
/// </summary>
public class authorcompany
{
    private string _id;
    private string _banner_img;
    private string _name;
    private string _logo;
    private string _city_name;
    private string _design_num;
    private string _phone;
    private string _address;
    private string _introduce;
    /// <summary>
    /// 公司ID
    /// </summary>
    [PrimaryKey, NotNull]
    public string id { get => _id; set => _id = value; }
    /// <summary>
    /// 个人中心顶部banner广告
    /// </summary>
    public string banner_img { get => _banner_img; set => _banner_img = value; }
    /// <summary>
    /// 公司名称
    /// </summary>
    public string name { get => _name; set => _name = value; }
    /// <summary>
    /// 公司头像
    /// </summary>
    public string logo { get => _logo; set => _logo = value; }
    /// <summary>
    /// 城市名称
    /// </summary>
    public string city_name { get => _city_name; set => _city_name = value; }
    /// <summary>
    /// 设计师数量
    /// </summary>
    public string design_num { get => _design_num; set => _design_num = value; }
    /// <summary>
    /// 公司电话
    /// </summary>
    public string phone { get => _phone; set => _phone = value; }
    /// <summary>
    /// 公司地址
    /// </summary>
    public string address { get => _address; set => _address = value; }
    /// <summary>
    /// 公司主业
    /// </summary>
    public string introduce { get => _introduce; set => _introduce = value; }
}
/// <summary>
/// A case row keyed by d_id, so a second case with the same d_id cannot sit in the table as a
/// separate row.
/// </summary>
public class authorpcaset
{
    private string _d_id;
    private string _img_url;

    /// <summary>
    /// Holds the JSON text produced by Rect, not the original attr object, so reading it back needs
    /// deserializing into that type.
    /// </summary>
    private string _attr;
    private string _url;
    private string _d_name;
    private string _num;
    /// <summary>
    /// 万能设计案列id
    /// </summary>
    [PrimaryKey, NotNull]
    public string d_id { get => _d_id; set => _d_id = value; }
    /// <summary>
    /// 案列图片
    /// </summary>
    public string img_url { get => _img_url; set => _img_url = value; }
    /// <summary>
    /// 灰色提示块案列的属性属性 局部 全屋 样板间 外部 等
    /// </summary>
    public string attr { get => _attr; set => _attr = value; }
    /// <summary>
    /// 案列跳转地址
    /// </summary>
    public string url { get => _url; set => _url = value; }
    /// <summary>
    /// 名称
    /// </summary>
    public string d_name { get => _d_name; set => _d_name = value; }
    /// <summary>
    /// 数量
    /// </summary>
    public string num { get => _num; set => _num = value; }


    /// <summary>
    /// Builds a new row field by field from the case object, and a null argument throws when its
    /// members are read. attr goes through JsonConvert.SerializeObject, so a null attr becomes the
    /// text "null" rather than a null column.
    /// </summary>
    public static authorpcaset Rect(authorPcase _authorcase)
    {
        return new authorpcaset
        {
            d_id = _authorcase.d_id,
            img_url = _authorcase.img_url,
            attr = JsonConvert.SerializeObject(_authorcase.attr),
            url = _authorcase.url,
            d_name = _authorcase.d_name,
            num = _authorcase.num,
        };
    }
}
/// <summary>
/// A row for the other kind of case, keyed by kj_id rather than by the designer id it also carries.
/// </summary>
public class authorccaset
{
    private string _kj_id;
    private string _kj_name;
    /// <summary>
    /// As in authorpcaset.attr, this is JSON text written by Rect.
    /// </summary>
    private string _attr;
    private string _kj_title;
    private string _thumb_url;
    private string _url;
    private string _m_url;
    private string _num;
    private string _img_url;
    private string _id;
    /// <summary>
    /// ID
    /// </summary>
    [NotNull, PrimaryKey]
    public string kj_id { get => _kj_id; set => _kj_id = value; }
    /// <summary>
    /// 案列名称
    /// </summary>
    public string kj_name { get => _kj_name; set => _kj_name = value; }
    /// <summary>
    /// {分类属性： 额外属性}
    /// </summary>
    public string attr { get => _attr; set => _attr = value; }
    /// <summary>
    /// 设计案列高级版描述
    /// </summary>
    public string kj_title { get => _kj_title; set => _kj_title = value; }
    /// <summary>
    /// 缩略图片
    /// </summary>
    public string thumb_url { get => _thumb_url; set => _thumb_url = value; }
    /// <summary>
    /// 设计案列详情
    /// </summary>

    public string url { get => _url; set => _url = value; }
    /// <summary>
    /// 手机端设计案列详情
    /// </summary>
    public string m_url { get => _m_url; set => _m_url = value; }
    /// <summary>
    /// 文件夹属性个数标识
    /// </summary>
    public string num { get => _num; set => _num = value; }
    /// <summary>
    /// 封面图
    /// </summary>
    public string img_url { get => _img_url; set => _img_url = value; }
    /// <summary>
    /// 设计师id
    /// </summary>
    public string id { get => _id; set => _id = value; }

    /// <summary>
    /// Copies nine fields from the case object and serializes attr to JSON. id is not assigned, so
    /// it stays null on the returned row.
    /// </summary>
    public static authorccaset Rect(authorCcase _authorcase)
    {
        return new authorccaset
        {
            kj_id= _authorcase.kj_id,
            img_url= _authorcase.img_url,
            attr=JsonConvert.SerializeObject(_authorcase.attr),
            url= _authorcase.url,
            kj_name= _authorcase.kj_name,
            num= _authorcase.num,
            kj_title= _authorcase.kj_title,
            m_url= _authorcase.m_url,
            thumb_url= _authorcase.thumb_url,
        };
    }
}
/// <summary>
/// Holds a list of case objects. The static Rect converts any list passed to it, not only this
/// instance's list.
/// </summary>
public class authorPcaseL
{

    private List<authorPcase> _list;

    public List<authorPcase> list { get => _list; set => _list = value; }

    /// <summary>
    /// Maps each case through authorpcaset.Rect into a new list of the same length and order. An
    /// empty input gives an empty list, and a null input throws at _list.Count.
    /// </summary>
    public static List<authorpcaset>  Rect(List<authorPcase> _list)
    {
        List<authorpcaset> authorpcasets = new List<authorpcaset>();
        for (var i = 0; i < _list.Count; i++)
        {
            // A null element makes authorpcaset.Rect throw, which ends the whole conversion
            // without returning a partial result.
            authorpcasets.Add(authorpcaset.Rect(_list[i]));
        }
        return authorpcasets;
    }

}
