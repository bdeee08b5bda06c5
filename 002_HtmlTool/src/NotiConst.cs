using UnityEngine;


/// <summary>
/// 消息通知配置
/// </summary>
public class NotiConst {

    /// <summary>
    /// 程序启动完成
    /// </summary>
    public const string START_UP = "StartUp";

    //调换阳光
    public const string ChangeLuang = "ChangeLuang";

    
}
