/// <summary>
/// 窗口布局方式（X_WindowManager.DoUIAnchorType）
/// </summary>
public enum X_UIAnchorType
{
    stretchAll,
    center,
    leftBottom,
    left,
}

/// <summary>
/// 窗口层级：数值即 X_WindowManager 根节点列表的下标
/// </summary>
public enum X_UIHierarchyType
{
    panel = 0,
    popup = 1,
    mesout = 2,
}

/// <summary>
/// 窗口进出方式：None、Default 原地打开，其余从该方向滑入
/// </summary>
public enum X_UIMoveType
{
    None,
    Default,
    Left,
    Right,
    Top,
    Bottom,
}
