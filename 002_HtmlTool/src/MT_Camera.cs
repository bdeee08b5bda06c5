using UnityEngine;

/// <summary>
/// AR 页的相机画面：OnCam 开关相机画面（设备不支持 AR 时打开），GyroOC 开关陀螺仪看景
/// </summary>
public class MT_Camera : SingletonMonoBehaviour<MT_Camera>
{
    /// <summary>
    /// 相机画面物体
    /// </summary>
    public GameObject camView;
    /// <summary>
    /// 陀螺仪控制（为空时到场景里找）
    /// </summary>
    public GyroDemo gyroDemo;
    /// <summary>
    /// 调试用数值（test 面板的滑条写入）
    /// </summary>
    [HideInInspector]
    public float v3;

    public void OnCam(bool b)
    {
        if (camView != null)
        {
            camView.SetActive(b);
        }
    }

    public void GyroOC(bool b)
    {
        if (gyroDemo == null)
        {
            gyroDemo = FindObjectOfType<GyroDemo>();
        }
        if (gyroDemo != null)
        {
            gyroDemo.OpenClose(b);
        }
    }
}
