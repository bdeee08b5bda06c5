/*
 * Holds user-facing Chinese prompt strings for input errors, share-data update results and the
 * all-items label.
 */
using UnityEngine;


/// <summary>
/// 消息通知配置
/// </summary>
public class TipsConst
{



    //提示词错误信息
    public const string Msg_Error_Tel = "电话号码错误";
    public const string Msg_Error_email = "邮箱输入错误";
    public const string Msg_Error_shareUpdate = "分享数据更新失败";
    public const string Msg_OK_shareUpdata = "分享数据更新成功";
    public const string Msg_No_shareData = "当前没有分享数据";

    public const string QuanBu = "全部";

}
