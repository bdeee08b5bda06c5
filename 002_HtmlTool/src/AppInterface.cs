/// <summary>
/// 窗口命令：X_UIEnterMgr 的回退栈里存的就是它
/// </summary>
public interface X_ICommand
{
    /// <summary>消息体（打开窗口时带的数据）</summary>
    object MsgBody();

    /// <summary>关闭命令对应的窗口</summary>
    void Clear();
}

/// <summary>
/// 窗口消息：名字 + 消息体
/// </summary>
public interface X_IMessage
{
    string CurrName { get; set; }

    object Body { get; set; }
}

/// <summary>
/// 单击/双击回调
/// </summary>
public interface IDoubleClick
{
    void DoubleClick();

    void SingleClick();
}

/// <summary>
/// 计时器（SimpleTimer.Creat 返回）
/// </summary>
public interface Itimer
{
    /// <summary>取消：为 true 时到点不再回调</summary>
    bool CancleSele { get; set; }

    bool IsFinish { get; set; }

    /// <summary>已计时间（秒）</summary>
    float Currenttime { get; set; }
}
