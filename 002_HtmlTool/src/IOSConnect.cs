using UnityEngine;

/// <summary>
/// iOS 端交互
/// </summary>
public class IOSConnect : SingletonMonoBehaviour<IOSConnect>
{
    /// <summary>
    /// 打开 App Store 里本应用的页面去更新
    /// </summary>
    public void IosToAstoreUpdate(long appId)
    {
        Application.OpenURL("itms-apps://itunes.apple.com/app/id" + appId);
    }
}
