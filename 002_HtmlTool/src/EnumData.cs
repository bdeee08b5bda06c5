/*
 * Maps lists of GoodsStyle or GoodsSpace values to display category names by treating each value's
 * integer as a category id in SqlMgr. The class also holds the fixed Spaces and Styles lists that
 * callers can pass in. Both EnumToStr overloads run the same loop and skip any id with no category
 * or an invalid name. The result can therefore be shorter than the input, and its indices need not
 * line up with the input's.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 枚举数据转中文对照表
/// </summary>
public class EnumData : MonoBehaviour {
    /// <summary>
    /// Styles 枚举转中文表
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static List<string> EnumToStr(List<GoodsStyle> list) {
        List<string> _list = new List<string>();

        for (int i = 0; i < list.Count; i++) {
            // The enum's underlying integer is used directly as the category id, so each enum
            // value has to equal its database id.
            var space = SingletonMonoBehaviour<SqlMgr>.Instance.GetCategoryById((int)list[i]);
            if (space != null && space.category_name.IsValid()) {
                _list.Add(space.category_name);
            }
        }

        return _list;
    }

    /// <summary>
    /// Space 枚举转中文表
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    public static List<string> EnumToStr(List<GoodsSpace> list) {
        List<string> _list = new List<string>();

        for (int i = 0; i < list.Count; i++)
        {
            // Same lookup as the GoodsStyle overload; the two differ only in parameter type.
            var space = SingletonMonoBehaviour<SqlMgr>.Instance.GetCategoryById((int)list[i]);
            if (space != null && space.category_name.IsValid()) {
                _list.Add(space.category_name);
            }
        }

        return _list;
    }

     //房间数组
    public static List<GoodsSpace> Spaces = new List<GoodsSpace>()
            {
             GoodsSpace.KeTing ,
             GoodsSpace.CanTing ,
             GoodsSpace.ChuFang ,
             GoodsSpace.CiWo ,
             GoodsSpace.ErTongFang ,
             GoodsSpace.MenTing ,
             GoodsSpace.ShuFang ,
             GoodsSpace.WeiShengJian ,
             GoodsSpace.YiMaoJian ,
             GoodsSpace.ZhuWo 
            };


    //风格数组
    public static List<GoodsStyle> Styles = new List<GoodsStyle>()
            {
             GoodsStyle.JianYue ,
             GoodsStyle.TianYuan ,
             GoodsStyle.XianDai ,
             GoodsStyle.OuShi ,
             GoodsStyle.RiShi ,
             GoodsStyle.DiZhongHai ,
             GoodsStyle.MeiShi ,
             GoodsStyle.BeiOu 
            };
}
