// 替身：社区脚本 AndroidStatusBar（非原作者源码，按本应用的调用写成）
// 没有真的状态栏：只保存应用设定的状态，供界面和测试读取。
public static class AndroidStatusBar
{
    public enum States
    {
        Visible,
        Hidden,
    }

    public static bool dimmed;

    public static States statusBarState = States.Visible;

    // ARGB
    public static uint statusBarColor;
}
